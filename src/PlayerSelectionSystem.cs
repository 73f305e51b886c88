/*
 * Holds the four top stat bars and fills each as current over max from SetTopStats, but only when
 * a Player-tagged object exists and its PlayerStatsSystem marks it active.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerSelectionSystem : MonoBehaviour 
{
	public Image Speed,Health,Hunger,Thirst;
	public GameObject ActivePlayerGameObject;

	void Start () 
	{
		setActivePlayer();
		// The level label shows CurrentLevel plus one, so index 0 reads Lvl : 1.
		GameObject.Find("Level").GetComponentInChildren<Text>().text = "Lvl : " + (UserPrefs.CurrentLevel+1).ToString();
	}

	public void SetTopStats(float CurrentSpeed,float MaxSpeed,float CurrentHealth,float MaxHealth,float CurrentHunger,float MaxHunger,float CurrentThirst,float MaxThirst)
	{
		if(GameObject.FindWithTag("Player") && GameObject.FindWithTag("Player").GetComponent<PlayerStatsSystem>().isActivePlayer == true)
		{
			Speed.fillAmount = (CurrentSpeed)/MaxSpeed;
			Health.fillAmount =(CurrentHealth)/MaxHealth;
			Hunger.fillAmount = (CurrentHunger)/MaxHunger;
			Thirst.fillAmount = (CurrentThirst)/MaxThirst;
		}
	}

	public void setActivePlayer(){
		ActivePlayerGameObject = GameObject.FindWithTag("Player");
	}
}
