/*
 * Shows a rating by lighting the first ID stars after clearing all of them, stores it in StarRate,
 * then two seconds later sends "Review" to the PopUp-tagged object.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {
	public GameObject[] Stars;
	public int StarRate;
	
	
	public void SetStar(int ID)
	{
		foreach(GameObject star in Stars)
		{
			star.transform.GetChild(0).gameObject.SetActive(false);
		}
		
		
		for(int i=0;i<ID;i++)
		{
			Stars[i].transform.GetChild(0).gameObject.SetActive(true);
			
		}
		StarRate=ID;
		Invoke("review",2f);
	}
	
	public int GetStar()
	{
		return StarRate;
	}
	
	private void review()
	{
		GameObject.FindWithTag("PopUp").GetComponent<PopUp>().OnButtonPress("Review");
	}

}
