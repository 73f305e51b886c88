// Stands in for the BehaviorDesigner asset: trees keep their variables by name. The AI that would run them is not rebuilt.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class SharedVariable
	{
		internal object value;
		public virtual object GetValue() { return value; }
		public virtual void SetValue(object v) { value = v; }
	}

	[System.Serializable]
	public class SharedGameObjectList : SharedVariable
	{
		public List<GameObject> Value = new List<GameObject>();
		public override object GetValue() { return Value; }
		public override void SetValue(object v) { Value = (List<GameObject>)v; }
	}

	public class BehaviorTree : MonoBehaviour
	{
		public int Group;
		// Every tree starts with the animals' walking Speed, so the water triggers can read and restore it
		Dictionary<string, SharedVariable> variables = new Dictionary<string, SharedVariable> { { "Speed", new SharedVariable { value = 3.5f } } };

		public void SetVariable(string name, SharedVariable value) { variables[name] = value; }

		public void SetVariableValue(string name, object value)
		{
			if (!variables.ContainsKey(name)) variables[name] = new SharedVariable();
			variables[name].SetValue(value);
		}

		// null when the tree has no such variable
		public SharedVariable GetVariable(string name)
		{
			SharedVariable v;
			variables.TryGetValue(name, out v);
			return v;
		}
	}
}
