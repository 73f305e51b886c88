/*
 * Shows one pride member's speed stamina, health, hunger and thirst as image fill bars, along with
 * its name. GetUpdateData copies each current and maximum value from StatsOf and the Controller on
 * the same object, then SetSystem turns each pair into a fill ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrideStats : MonoBehaviour
{	
	public float CurrentSpeed;
	public float MaxSpeed;
	public float CurrentHealth;
	public float MaxHealth;
	public float CurrentHunger;
	public float MaxHunger;
	public float CurrentThirst;
	public float MaxThirst;
	public Text Name;
	public InternalHealthSystem PlayerStats;
	public PlayerStatsSystem StatsOf;

	[System.Serializable]
	public class InternalHealthSystem
	{
		public Image Speed;
		public Image Health;
		public Image Hunger;
		public Image Thirst;
	}

	public void GetUpdateData(){//get data and call set system
		
		CurrentSpeed = StatsOf.CurrentSpeedStamina;
		MaxSpeed = StatsOf.MaxSpeedStamina;
		CurrentHunger = StatsOf.CurrentHunger;
		MaxHunger = StatsOf.MaxHunger;
		CurrentThirst = StatsOf.CurrentThirst;
		MaxThirst = StatsOf.MaxThirst;
		CurrentHealth = StatsOf.GetComponent<Controller> ().getHealth ();
		MaxHealth = StatsOf.GetComponent<Controller> ().Health;
		SetSystem ();
	}

	void SetSystem(){
		// Each bar is current over max: for example, 30 of 120 hunger fills a quarter of the bar,
		// and Unity clamps fillAmount to the range 0 to 1.
		PlayerStats.Speed.fillAmount = CurrentSpeed / MaxSpeed;
		PlayerStats.Health.fillAmount = (CurrentHealth) / MaxHealth;
		PlayerStats.Hunger.fillAmount = CurrentHunger / MaxHunger;
		PlayerStats.Thirst.fillAmount = CurrentThirst / MaxThirst;
		Name.text = StatsOf.gameObject.name;
	}
}
