/*
 * At start, gathers the behaviour trees on agentGroup and its active children into agents,
 * skipping any on the leader's GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

using BehaviorDesigner.Runtime;

public class GroupFormation : MonoBehaviour {
	public GameObject agentGroup;
	public GameObject leader;

	private List<BehaviorTree> agents = new List<BehaviorTree>();
	// Use this for initialization
	void Start () {
		BehaviorTree[] components = agentGroup.GetComponentsInChildren<BehaviorTree>();
		for(int i =0; i < components.Length ; i++){
			if(components[i].gameObject != leader){
				agents.Add(components[i]);
			}
		}
	}
}
