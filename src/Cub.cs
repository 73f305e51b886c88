using UnityEngine;
using BehaviorDesigner.Runtime;

public class Cub : MonoBehaviour
{ //variable to store area name
	public string WalkAreaName;

	public SharedGameObjectList AreaList;

	// Use this for initialization
	void Start ()
	{
		//Get Cub Area on Start
		AreaList.Value.Clear ();
		// With no area name the cleared list is left empty and not passed to the tree.
		if (WalkAreaName != string.Empty) {
		//get names of the place and store it in walk List
			foreach (Transform child in GameObject.Find(WalkAreaName).transform.GetComponentsInChildren<Transform>()) {
				AreaList.Value.Add (child.gameObject);
			}

			transform.GetComponent<BehaviorTree> ().SetVariable ("WalkArea", AreaList);
		}
	}

	void Update(){

		// Cubs are removed once the saved level reaches 7 or more.
		if (UserPrefs.CurrentLevel >= 7) {
			Destroy (gameObject);
		}
	}

	//get area name when cub get into area
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Area") {
			if (other.gameObject.name.Contains ("Cub")) {
				WalkAreaName = other.gameObject.name;
				// Start is rerun by hand to rebuild the walk list for the newly entered Cub area.
				Start ();
			}
		}
	}
}
