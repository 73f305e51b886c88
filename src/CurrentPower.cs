using UnityEngine;
using UnityEngine.UI;

public class CurrentPower : MonoBehaviour {
	//check if is Power
	public bool PowerAttack;
	//Button for PowerAttack
	public Button PowerAttackButton;
	//check if is ElectricAttack
	public bool ElectricAttack;
	//Button for ElectricAttack
	public Button ElectricAttackButton;
	/// <summary>
	/// Refreshed every frame, so purchases and uses show without an explicit update call.
	/// </summary>
	void LateUpdate () {
		//update text as per attack left 
		if (PowerAttack == true && UserPrefs.PowerAttack >= 0) {
			// A count of zero hides the number rather than showing "0".
			if (UserPrefs.PowerAttack > 0) {
				PowerAttackButton.GetComponentInChildren<Text> ().text = UserPrefs.PowerAttack.ToString();
			} else {
				PowerAttackButton.GetComponentInChildren<Text> ().text = string.Empty;
			}
		}
		if (ElectricAttack == true && UserPrefs.ElectricAttack >= 0) {
			if(UserPrefs.ElectricAttack>0){
				ElectricAttackButton.GetComponentInChildren<Text> ().text = UserPrefs.ElectricAttack.ToString ();
			}else{
				ElectricAttackButton.GetComponentInChildren<Text> ().text = string.Empty;
			}
		}
	}
}
