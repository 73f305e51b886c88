/*
 * Wakes enemies entering this trigger and puts them to sleep on exit by switching their behaviour
 * tree, navigation agent and animator together.
 */
using UnityEngine;

public class ActiveObjectInRange : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Enemy") {
			// Only an enemy whose behaviour tree is disabled is woken here, while leaving disables
			// all three components whatever their state.
			if(!other.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled){
				other.gameObject.GetComponent<NavMeshAgent>().enabled = true;
				other.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = true;
				other.gameObject.GetComponent<Animator>().enabled = true;
			}

		}
	}
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "Enemy") {
			other.gameObject.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
			other.gameObject.GetComponent<NavMeshAgent>().enabled = false;
			other.gameObject.GetComponent<Animator>().enabled = false;
		}
	}
}
