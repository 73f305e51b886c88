/*
 * Drives one stat card for a pride member: it forwards the member's values to the top bar,
 * regenerates health over time, and shows a countdown while the member is dead. StatsOf is the
 * member the card describes; with pride set, Start points it at the Player-tagged object. Each
 * LateUpdate takes the death-timer branch or the regeneration branch from the member's Controller,
 * then calls SetSystem. Card buttons call OnButtonPress to make this member the Player, and
 * RemoveFromClan or ChangeName to edit it.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerHealthSystem : MonoBehaviour 
{

	public string Lion_Name = string.Empty;
	
	public float CurrentSpeed,MaxSpeed,CurrentHealth,MaxHealth,CurrentHunger,MaxHunger,CurrentThirst,MaxThirst;

	public Text DeathTimerText;
	public Text LionName;

	private Image Face;
	private Color FaceColor;

	public InternalHealthSystem TopStats;

	public InternalHealthSystem PlayerOwnStats;

	public GameObject StatsOf;
	[System.Serializable]
	public class InternalHealthSystem
	{
		public Image Speed,Health,Hunger,Thirst;

	}

	public bool pride = false;

	// Use this for initialization
	void Start () 
	{
		if(pride)
		{
			StatsOf = GameObject.FindWithTag("Player");
		}
		// StatsOf must be set in the inspector before Start unless pride is set.
		LionName.text = StatsOf.name;
		SetSystem();
		Start_Health ();

	}
	void LateUpdate()
	{
		if(StatsOf.GetComponent<Controller>().IsDeath == true)
		{
			Start_DeathTimer();
			Update_DeathTimer();
		}
		else
		{
			DeathTimerText.text = string.Empty;
			// A member alive again starts its next countdown at 15.
			deathTimerStarted = false;
			Update_IncreaseHealth();
		}
		SetSystem();
	}

	void SetSystem()
	{

		if(StatsOf.tag == "Player" && pride == false)
		{

			// Only the non-pride card of the Player pushes values to the top bar, and SetTopStats
			// applies them only while that Player is active.
			transform.parent.parent.GetComponentInChildren<PlayerSelectionSystem>().SetTopStats(CurrentSpeed,MaxSpeed,CurrentHealth,MaxHealth,CurrentHunger,MaxHunger,CurrentThirst,MaxThirst);
		}
		
		// A low card zeroes the top health bar only for the member it shows: the Player, or a dead
		// leader once no Player is left.
		if(CurrentHealth < 1 && (StatsOf.tag == "Player" || !GameObject.FindWithTag("Player")))
		{
			transform.parent.parent.GetComponentInChildren<PlayerSelectionSystem>().Health.fillAmount = 0;
		}
	}

	public void setSpeed(float _CurrentValue, float _MaxValue)
	{
		CurrentSpeed = _CurrentValue;
		MaxSpeed = _MaxValue;
	}
	public void setHealth(float _CurrentValue, float _MaxValue)
	{
		CurrentHealth = _CurrentValue;
		MaxHealth = _MaxValue;
	}
	public void setHunger(float _CurrentValue, float _MaxValue)
	{
		CurrentHunger = _CurrentValue;
		MaxHunger = _MaxValue;
	}
	public void setThirst(float _CurrentValue, float _MaxValue)
	{
		CurrentThirst = _CurrentValue;
		MaxThirst = _MaxValue;
	}

	
	//\\ Increasing the Health
	//\\-------------------
	private float HealthStartTime;
	private float HealthIncreaseby = 0.01f;
	private float Healthdelay;
	private float HealthcurrentTime;

	public void Start_Health()
	{
		// Healthdelay is the level's IncresePlayerHealthBy entry over 70, in seconds between
		// steps; an entry of 35 gives 0.5 s.
		Healthdelay = Constants.IncresePlayerHealthBy[UserPrefs.CurrentLevel]/70f;
		HealthStartTime = Time.time;	
	}
	
	public void Update_IncreaseHealth()
	{
		HealthcurrentTime = Time.time - HealthStartTime;
		IncreseInHealth(HealthTimeRecord());
	}

	public float HealthTimeRecord()
	{
		// Each elapsed delay returns 0.01 and restarts the clock, other frames return 0; with a
		// 0.5 s delay health gains about 0.02 per second.
		if(HealthcurrentTime > Healthdelay)
		{
			HealthcurrentTime = 0;
			HealthStartTime = Time.time;
			return HealthIncreaseby;
		}
		return 0;
	}

	public void IncreseInHealth(float Value)
	{
		// Health at zero or below never regenerates, and it is capped at MaxHealth.
		if(CurrentHealth > 0)
		{
			CurrentHealth += Value;
			if(  CurrentHealth >= MaxHealth)
			{
				CurrentHealth = MaxHealth;
			}
		}
	}

	private float deathTimmerStart;
	private bool deathTimerStarted;
	private float currentDeathTimerTime;
	public void Start_DeathTimer()
	{
		if(deathTimerStarted == false)
		{
			deathTimmerStart = Time.time;
			deathTimerStarted = true;
		}
	}

	public void Update_DeathTimer()
	{
		if(deathTimerStarted)
		{
			currentDeathTimerTime = Time.time - deathTimmerStart;
			// Shows 15 minus whole seconds dead, so 3.7 s shows 12; from 13 s the text blanks, and
			// at 14 s the timer stops, so the next LateUpdate restarts it at 15 while the member
			// stays dead.
			DeathTimerText.text = (15 - (int)currentDeathTimerTime).ToString();
			if((15 - (int)currentDeathTimerTime)<=2)
			{
				DeathTimerText.text = string.Empty;
			}
			if(currentDeathTimerTime >= 14)
			{
				deathTimerStarted = false;
			}
		}
	}
	//\\ ---------END

	private Color finalColor;


	public void OnButtonPress()
	{
		// A dead member can't be chosen. The current Player is demoted and this member promoted
		// through setPartnerOrPlayer, then every PlayerPartner is set to partner and the top bar
		// re-reads the Player tag.
		if(StatsOf.GetComponent<Controller>().IsDeath == false)
		{
			if(GameObject.FindWithTag("Player"))
			{
				GameObject.FindWithTag("Player").GetComponent<Controller>().setPartnerOrPlayer(false);
			}
			
			StatsOf.GetComponent<Controller>().setPartnerOrPlayer(true);
			StatsOf.GetComponent<PlayerStatsSystem>().setActivePlayerAtTop();
			
			foreach(GameObject p in GameObject.FindGameObjectsWithTag("PlayerPartner"))
			{
				p.GetComponent<Controller>().setPartnerOrPlayer(false);
			}
			transform.parent.parent.GetComponentInChildren<PlayerSelectionSystem>().setActivePlayer();
		}
	}

	public Color color
	{
		get	{
			// Renderer.material gives this renderer its own material instance, so the colour
			// change affects only this member.
			return StatsOf.transform.FindChild("Red Fox").GetComponent<SkinnedMeshRenderer>().material.color;
		}
		
		set	{
			finalColor = value;
			StatsOf.transform.FindChild("Red Fox").GetComponent<SkinnedMeshRenderer>().material.color = finalColor;
		}
	}

	/// <summary>
	/// The Player-tagged member is never removed. Its record leaves the save, the retag lets the
	/// JoinClan trigger offer this member again, then the card destroys itself.
	/// </summary>
	public void RemoveFromClan()
	{
		if(StatsOf && StatsOf.gameObject.tag != "Player")
		{
			StatsOf.GetComponent<BehaviorDesigner.Runtime.BehaviorTree>().enabled = false;
			StatsOf.GetComponent<Controller>().PlayAnimation("Idle");
			StatsOf.GetComponent<PlayerStatsSystem>().enabled = false;
			StatsOf.GetComponent<Controller>().IsEnemy = true;
			StatsOf.gameObject.tag = "PlayerPartnerUnJoined";
			GameObject.FindWithTag("LevelManager").GetComponent<PlyerSaveData>().RemoveUnit(StatsOf.GetComponent<Controller>().DataKey);
			Destroy(this.gameObject);
		}
	}

	public void SaveData()
	{
		StatsOf.GetComponent<Controller>().SaveData();
	}

	#region LionName
	/// <summary>
	/// The input text becomes the card label, the GameObject name and the Controller's Name.
	/// </summary>
	public void  ChangeName(InputField field){
		LionName.text = field.text;
		StatsOf.name = LionName.text;
		StatsOf.GetComponent<Controller>().Name = LionName.text;
	}
	#endregion
}
