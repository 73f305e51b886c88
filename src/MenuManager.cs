using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component currently does nothing.
/// </summary>
public class MenuManager : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
