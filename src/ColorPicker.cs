/*
 * Previews, buys and resets the fur colour of the "Red Fox" child of the Player-tagged object, and
 * sets its gender. Setting color shows a preview and records the colour held before the first
 * preview. Apply then either charges gems and saves, or puts the recorded colour back, and in both
 * cases ends the preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorPicker : MonoBehaviour {
	public Image ColorImage;
	public Image SetColor;
	private Color finalColor;
	// The colour the fox had before the first unpaid preview
	private Color previousColor;
	private bool isPreview;

	/// <summary>
	/// This does not end a preview, so a later Apply without enough gems restores the colour
	/// recorded before the preview rather than white.
	/// </summary>
	public void ResetColor(){
		GameObject.FindWithTag ("Player").transform.FindChild ("Red Fox").GetComponent<SkinnedMeshRenderer> ().material.color = Color.white;
		SetColor.color = Color.white;
	}

	/// <summary>
	/// The getter reads the live material, so during a preview it returns the previewed colour.
	/// </summary>
	public Color color {
		get{
			return GameObject.FindWithTag ("Player").transform.FindChild ("Red Fox").GetComponent<SkinnedMeshRenderer> ().material.color;
		}

		set{
			// Only the first set of a preview records previousColor. Later sets leave it alone, so
			// the colour from before the preview survives several previews.
			if (!isPreview) {
				previousColor = color;
				isPreview = true;
			}
			finalColor = value;
			SetColor.color = value;
			GameObject.FindWithTag ("Player").transform.FindChild ("Red Fox").GetComponent<SkinnedMeshRenderer> ().material.color = finalColor;
		}
	}
	/// <summary>
	/// Apply uses finalColor, which is the last colour passed to the setter, even when no preview
	/// is open.
	/// </summary>
	public void Apply(){
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound ("Click");

		// Charges 5 gems and saves the colour with the fox straight away; with fewer gems nothing
		// is charged and the preview comes off the model.
		if (UserPrefs.Gems >= 5) {
			GameObject.FindWithTag ("Player").transform.FindChild ("Red Fox").GetComponent<SkinnedMeshRenderer> ().material.color = finalColor;
			UserPrefs.Gems -= 5;//Change value
			UserPrefs.Save ();		//Save value
			GameObject.FindWithTag ("Player").GetComponent<Controller> ().SaveData ();
			Instantiate (Resources.Load ("UI/Purchase Successfully"));
		} else {
			if (isPreview) {
				GameObject.FindWithTag ("Player").transform.FindChild ("Red Fox").GetComponent<SkinnedMeshRenderer> ().material.color = previousColor;
				SetColor.color = previousColor;
			}
			Instantiate(Resources.Load("UI/ShortOfCoins"));
		}
		// This runs on both branches, so the next color set starts a new preview and records a
		// fresh previous colour.
		isPreview = false;

		if(GameObject.FindWithTag("Player").transform.FindChild("ColorCamera")){
			GameObject.FindWithTag("Player").transform.FindChild("ColorCamera").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// A male fox is stretched to 1.2 along x, and a female is set back to unit scale.
	/// </summary>
	public void SendGender(bool Male){
		if (Male) {
			GameObject.FindWithTag("Player").GetComponent<Controller>().isFemale = false;
			GameObject.FindWithTag("Player").transform.localScale = new Vector3(1.2F,1,1);
			GameObject.FindWithTag("Player").GetComponent<Controller>().SetTexture(true);
		} else if (!Male) {
			GameObject.FindWithTag("Player").GetComponent<Controller>().isFemale = true;
			GameObject.FindWithTag("Player").transform.localScale = new Vector3(1,1,1);
			GameObject.FindWithTag("Player").GetComponent<Controller>().SetTexture(false);
		}
	}
}
