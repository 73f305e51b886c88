using UnityEngine;

public class WoodLogController : MonoBehaviour {

	/// <summary>
	/// The player's touch frees the log for ten seconds from the latest touch, then it freezes again.
	/// </summary>
	void OnTriggerEnter(Collider obj)
	{
		if(obj.tag.Equals("Player"))
		{
			GetComponent<Rigidbody>().isKinematic = false;
			CancelInvoke("setKinematic");
			Invoke("setKinematic",10.0f);
		}
	}

	void setKinematic()
	{
		GetComponent<Rigidbody>().isKinematic = true;
	}
}
