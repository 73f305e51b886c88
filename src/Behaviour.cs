/*
 * At start, sorts a group's behaviour trees into three roles. Each of the leader's trees is
 * indexed by its Group number. The secondary leader contributes the tree whose Group is non-zero.
 * Every other tree under agentGroup becomes an agent.
 */
using System.Collections.Generic;
using UnityEngine;

using BehaviorDesigner.Runtime;

public class Behaviour : MonoBehaviour {
	public GameObject leader;
	public GameObject secondaryLeader;

	private Dictionary<int, BehaviorTree> agentBehaviorTreeGroup = new Dictionary<int, BehaviorTree>();

	public GameObject agentGroup;
	private BehaviorTree secondaryLeaderBehaviorTree;
	private List<BehaviorTree> agents = new List<BehaviorTree>();


	public void Start()
	{
		BehaviorTree[] layoutOneComponents = leader.GetComponents<BehaviorTree>();
		for (int i = 0; i < layoutOneComponents.Length; ++i) {
			// Dictionary.Add throws if two of the leader's trees share one Group number.
			agentBehaviorTreeGroup.Add(layoutOneComponents [i].Group, layoutOneComponents [i]);
		}

		BehaviorTree[] layoutTwoComponents = secondaryLeader.GetComponents<BehaviorTree>();
		for (int i = 0; i < layoutTwoComponents.Length; ++i) {
			// With several non-zero trees the last one is kept. With none, the field stays null
			// and this test excludes no agent.
			if(layoutTwoComponents [i].Group != 0){
				secondaryLeaderBehaviorTree = layoutTwoComponents [i];
			}
		}


		BehaviorTree[] components = agentGroup.GetComponentsInChildren<BehaviorTree>();
		for(int i =0; i < components.Length ; i++){
			// The leader is excluded by GameObject, so all its trees are skipped. The secondary
			// leader is excluded only by its chosen tree, so its other trees still join agents.
			if(components[i].gameObject != leader && !components[i].Equals(secondaryLeaderBehaviorTree)){
				agents.Add(components[i]);
			}
		}
	}
}
