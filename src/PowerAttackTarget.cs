using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Screen marker for a power attack, anchored at a named child of the target.
/// </summary>
public class PowerAttackTarget : MonoBehaviour {
	public GameObject Target;
	public string inSidePlacement;
	private Vector3 screenPosition;
	public Image TargetMarkImage;

	// Use this for initialization
	public void Start () {
		TargetMarkImage = GetComponent<Image>();
		// The child is looked up by the name in inSidePlacement; if no child has that name,
		// FindChild returns null and this throws.
		screenPosition = Camera.main.WorldToScreenPoint (Target.transform.FindChild (inSidePlacement).transform.position);
	}
	
	// Update is called once per frame
	public void Update () {
		//Position relative to canvas
		if (Target) { // enemy die then the reference will be null
			// The child's world position is projected, so the mark stays on it however a parent is
			// moved, turned or scaled.
			screenPosition = Camera.main.WorldToScreenPoint (Target.transform.FindChild (inSidePlacement).transform.position);
			// Negative z means the point is behind the camera, so the mark is hidden.
			if (screenPosition.z > 0) {
				if(!TargetMarkImage.enabled) {
					TargetMarkImage.enabled = true;
				}
				TargetMarkImage.rectTransform.position = screenPosition;
			}
			else {
				if (TargetMarkImage.enabled) {
					TargetMarkImage.enabled = false;
				}
			}
		}
	}
	public void ButtonPress(){//send power attack to target
		// A target destroyed since the mark was placed takes no hit, and the mark still goes.
		Charactor character = Target ? Target.GetComponent<Charactor>() : null;
		// Destroy only takes effect at the end of the frame, so the hit below still runs; the
		// Charactor reference is fetched first.
		Destroy (this.gameObject);
		if (character) character.getPowerhit (55);
	}
}
