using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Moves this UI image to follow a world target on screen and hands that target to the player's
/// electric attack when chosen.
/// </summary>
public class ElectricAttakMarkTarget : MonoBehaviour {
	public Transform Target;
	private Vector3 screenPosition;
	public Image TargetMarkImage;
  
	// Use this for initialization
	void Start () {
		TargetMarkImage = GetComponent<Image>();
	}

	// Update is called once per frame
	public void Update () {
		//Position relative to canvas
		if (Target) { // enemy die then the reference will be null
			screenPosition = Camera.main.WorldToScreenPoint(Target.position);
			// A negative screen z means the target is behind the camera, so the mark is hidden
			// instead of drawn mirrored.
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

	public void setFinalTarget(){
		// Assumes an object tagged "Player" with a Controller exists; if not, this throws.
		Controller player = GameObject.FindWithTag ("Player").GetComponent<Controller>(); 
		player.ElectricAttackOnSelectedTarget (Target);
	}
}
