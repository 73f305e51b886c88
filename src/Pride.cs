/*
 * Each time the object is enabled, fills its child slots from the pride list of the PlyerSaveData
 * on the object tagged LevelManager: slots with a member show at full opacity with that member's
 * stats, and the rest are dimmed to quarter opacity.
 */
using UnityEngine;

public class Pride : MonoBehaviour
{	//to get daata from PlyerSaveData
	public PlyerSaveData LoadPrideData;

	void OnEnable()
	{//find gameObject in root
		LoadPrideData = GameObject.FindWithTag ("LevelManager").GetComponent<PlyerSaveData> ();
		SetData ();
	}

	void SetData()
	{
		// There must be at least as many child slots as pride members.
		for (int i = 0; i < LoadPrideData.Pride.Count; i++) {
			gameObject.transform.GetChild (i).gameObject.SetActive (true);
			gameObject.transform.GetChild (i).GetComponent<CanvasGroup> ().alpha = 1f;
			gameObject.transform.GetChild (i).GetComponent<PrideStats> ().StatsOf = LoadPrideData.Pride [i].GetComponent<PlayerStatsSystem> ();
			gameObject.transform.GetChild (i).GetComponent<PrideStats> ().GetUpdateData ();
		}
		for (int i = LoadPrideData.Pride.Count; i < gameObject.transform.childCount; i++) {
			gameObject.transform.GetChild (i).gameObject.SetActive (true);
			gameObject.transform.GetChild (i).GetComponent<CanvasGroup> ().alpha = 0.25f;
		}
	}
}
