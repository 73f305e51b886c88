using UnityEngine;
using BehaviorDesigner.Runtime;

//A base class for all animals and partners
public class Charactor : Animal
{

    #region PublicVariables 
	//Charactor Stats Variables
	public int speed;
	public int damge;
	public float Health;
	public int HealthPack;
	public int DeadPack;
	public bool IsDeath;
	public bool IsAiActive;
	public bool ishit;
    public bool isAttacked;

	public Vector3 HealthBarDisplayHeight; //Position of health display
	public GameObject Follower;			   //GameObject to follow

	public string WalkAreaName;				//Walking area for object
	public SharedGameObjectList AreaList;	//List of walking area

	#endregion
	//Private Variables
	Controller Player;					//Player Refrance
	GameObject HealthSystem;			//Enemy health Refrance

	SharedGameObjectList PlayerList;	
	public GameObject HitObject;		//Object that  being attacked
	LevelManager levelManager;			//Levels metter Refrance
	#region AI_Referance
	public BehaviorTree PartnerAI;		//AI Refrance for Clan icons
	public BehaviorTree EnemeyAI;		//AI Refrance for Enemeies/pray
	#endregion

	//Health regeneration timing
	float HealthStartTime;
	float Healthdelay;
	float HealthcurrentTime;
	float storeSpeed;					//Speed stored while in water
	float HealthIncreaseby = 0.01f;

	void Start ()
	{
		// Animals placed already dead skip all setup, so their references stay unset.
		if (!IsDeath)
		{
            // Setting-up variables for Clan type enemies
			setHealthPack(HealthPack);
			setSpeed (speed);
			setHealth (Health);
			setDamageAmount (damge);
			CharactorAnimator = GetComponent<Animator> ();
			// Requires an object tagged "Player" with a Controller in the scene at start.
			Player = GameObject.FindWithTag ("Player").GetComponent<Controller> ();
			// The level manager is optional here, so gethit and getPowerhit give XP only when it is
			// there.
			if (GameObject.FindWithTag ("LevelManager")) {
				levelManager = GameObject.FindWithTag ("LevelManager").GetComponent<LevelManager> ();
			}

           
			// Setting Referance for Player/Partner and Enemeies/Pray
			if (GetComponent<Controller> ()) {
				EnemeyAI.SetVariableValue ("PlayerTarget", Player.gameObject);
			} else {
				transform.GetComponent<BehaviorTree> ().SetVariableValue ("PlayerTarget", Player.gameObject);
			}

			//Setting Walk Area for object
			if (WalkAreaName != string.Empty) {

				foreach (Transform child in GameObject.Find (WalkAreaName).transform.GetComponentsInChildren<Transform> ()) {
					AreaList.Value.Add (child.gameObject);
				}
				transform.GetComponent<BehaviorTree> ().SetVariable ("WalkArea", AreaList);
			}


			//Setting up objest to Follow
			if (Follower) {
				transform.GetComponent<BehaviorTree> ().SetVariableValue ("Leader", Follower);
			}

			//Disabling Behavior tree,Navmesh agent, and animator to during idle state for optimization
			GetComponent<BehaviorTree> ().enabled = false;
			GetComponent<Animator> ().enabled = false;
			GetComponent<NavMeshAgent> ().enabled = false;
				
		}
	}

    /// <summary>
    /// To play animal sound attached to animation event
    /// </summary>
    public void PlaySound()
    {
        // Names are matched by substring and every match plays, so a name such as "Lioness" plays
        // the "Roar" sound and the "Lioness" sound.
        if (this.gameObject.name.Contains("Lion"))
        {
            SoundManager.Instance.playAnimalSound("Roar");
        }
        if (this.gameObject.name.Contains("Lioness"))
        {
            SoundManager.Instance.playAnimalSound("Roar");
        }
        if (this.gameObject.name.Contains("Stag"))
        {
            SoundManager.Instance.playAnimalSound("Stag");
        }
        if (this.gameObject.name.Contains("Deer"))
        {
            SoundManager.Instance.playAnimalSound("Stag");
        }
        if (this.gameObject.name.Contains("RHINOCEROS"))
        {
            SoundManager.Instance.playAnimalSound("Rhino");
        }
        if (this.gameObject.name.Contains("Lioness"))
        {
            SoundManager.Instance.playAnimalSound("Lioness");
        }
        if (this.gameObject.name.Contains("Elephant"))
        {
            SoundManager.Instance.playAnimalSound("Elephant");//Animal Sound
        }
        if (this.gameObject.name.Contains("Zebra"))
        {
            SoundManager.Instance.playAnimalSound("Zebra");
        }
        if (this.gameObject.name.Contains("Fox"))
        {
            SoundManager.Instance.playAnimalSound("Fox");
        }
        if (this.gameObject.name.Contains("Leopard"))
        {
            SoundManager.Instance.playAnimalSound("Leopard");
        }
        if (this.gameObject.name.Contains("Hyena"))
        {
            SoundManager.Instance.playAnimalSound("Hyena");
        }
        if (this.gameObject.name.Contains("Rabbit"))
        {
            SoundManager.Instance.playAnimalSound("Rabbit");
        }

        if (this.gameObject.name.Contains("Rabbit"))
        {
            SoundManager.Instance.playAnimalSound("Rabbit");
        }

        if (this.gameObject.name.Contains("Buffalo"))
        {
            SoundManager.Instance.playAnimalSound("Buffalo");
        }

        if (this.gameObject.name.Contains("Bear"))
        {
            SoundManager.Instance.playAnimalSound("Attack");
        }
        if (this.gameObject.name.Contains("PolarBear"))
        {
            SoundManager.Instance.playAnimalSound("Attack");
        }
    }

    /// <summary>
    /// To play fight effect sound
    /// </summary>
    public void FightEffectSound()
    {
        SoundManager.Instance.playGameEffectSound("FightEffect");
    }
    
    /// <summary>
    /// To quick kill enemies 
    /// </summary>
	public void QuickDeath()
	{
        SoundManager.Instance.playAnimalSound("Roar");
		// Quick death skips HealthPack refills and sets IsDeath directly, so it also skips the
		// kill XP.
		setHealth (0);
		ishit = true;
		IsDeath = true;

		//QuestKillData Send
		QuestKillDataSend();
		// Respawn waits four seconds so the death animation and corpse are seen first.
		Invoke("initNewAndDestroyOld",4f);

		//Death Of an Animal
		squirrelDeath();

		gameObject.tag = "Dead";
		PlayAnimation ("Death");
		// The collider stays on and the body kinematic so the corpse can still be found and eaten
		// while it no longer moves.
		GetComponent<CapsuleCollider> ().enabled = true;
		GetComponent<Rigidbody> ().isKinematic = true;
		gameObject.GetComponent<NavMeshAgent> ().enabled = false;
        //Blood Stuff
        if (QualitySetting.Instance.Blood)
        {
            GameObject BloodSpread = (GameObject)Instantiate(Resources.Load("Effects/bloodSpread"), transform.position, Quaternion.identity);
            BloodSpread.transform.parent = gameObject.transform;
        }

	}

    /// <summary>
    /// To display that animal has been attack
    /// </summary>
    /// <param name="damageAmount">Damage amount from attackning player</param>
	public void gethit (float damageAmount) {
		// ishit blocks further hits until ResetHit runs one second later, so damage lands at most
		// once per second from this path.
		if (!ishit) {

			Start_Health ();
			PlaySound();
			if (!HealthSystem) {
				HealthSystem = (GameObject)Instantiate (Resources.Load ("UIPrefabs/EnemyHealthBar"), Vector3.zero, Quaternion.identity);
				Invoke ("DestroyHealthSystem", 2f);
			}

			ishit = true;
            isAttacked = true;
			// Health is the maximum and never changes here; the live value goes through getHealth
			// and setHealth.
			setHealth (getHealth () - damageAmount);

			// Each landed hit gives 3 to 6 XP, since the integer Random.Range excludes its upper
			// bound.
			if (levelManager) levelManager.IncreaseInXp (Random.Range (3, 7));
			Invoke ("ResetHit", 1f);
			if (HealthSystem) {
				HealthSystem.transform.GetChild (0).GetComponent<HealthSystem> ().SetReferanceHealth (Health, getHealth (), HealthPack, getHealthPack ());
			}

			// At zero health one HealthPack is spent and health refills to the Health field, so an
			// animal needs HealthPack + 1 drops to die; the HealthPack and Health fields keep
			// their starting values for the bar.
			if (getHealth () <= 0) {
				if (getHealthPack () > 0) {
					setHealthPack (getHealthPack () - 1);
					setHealth (Health);
				} else {
					// IsDeath guards the kill rewards, quest count and respawn so they run once
					// even if health drops to zero again while the body lingers.
					if (!IsDeath) {
						IsDeath = true;
						squirrelDeath();
						//QuestKillDataSend
						if (levelManager) levelManager.IncreaseInXp (Constants.XpKillAnimal);
						QuestKillDataSend();
						Invoke("initNewAndDestroyOld",4f);
						Destroy (HealthSystem);


						//ifPlayer Tag new Else Tag Dead
						if (GetComponent<Controller> ()) {
							// Animals that carry a Controller are not left as corpses but tagged
							// so they can be joined to the clan.
							gameObject.tag = "JoinClan";

						} else {
							GetComponent <CapsuleCollider> ().enabled = true;
							GetComponent<Rigidbody> ().isKinematic = true;
							gameObject.GetComponent<NavMeshAgent> ().enabled = false;
							gameObject.tag = "Dead";
                            if (QualitySetting.Instance.Blood)
                            {
                                GameObject BloodSpread = (GameObject)Instantiate(Resources.Load("Effects/bloodSpread"), transform.position, Quaternion.identity);
                                BloodSpread.transform.parent = gameObject.transform;
                            }

						}
					}
				}
			} 
		}
	}

    /// <summary>
    /// To show animal attacked by player power
    /// </summary>
    /// <param name="damageAmount">amount of damage</param>
    public void getPowerhit(float damageAmount)
    {
        // A power hit has no ishit gate, so every call deals damage and gives XP.
        if (!HealthSystem)
        {
            HealthSystem = (GameObject)Instantiate(Resources.Load("UIPrefabs/EnemyHealthBar"), Vector3.zero, Quaternion.identity);
            // The bar made here is removed almost at once, unlike the two second bar from a normal
            // hit.
            Invoke("DestroyHealthSystem", 0.05f);
        }
        PlaySound();
        Start_Health();
        setHealth(getHealth() - damageAmount);

        if (levelManager) levelManager.IncreaseInXp(Random.Range(3, 7));
        if (HealthSystem)
        {
            HealthSystem.transform.GetChild(0).GetComponent<HealthSystem>().SetReferanceHealth(Health, getHealth(), HealthPack, getHealthPack());
        }

        if (getHealth() <= 0)
        {
            if (getHealthPack() > 0)
            {
                setHealthPack(getHealthPack() - 1);
                setHealth(Health);
            }
            else
            {
                if (!IsDeath)
                {
                    IsDeath = true;
                    //QuestkillData
                    if (levelManager) levelManager.IncreaseInXp(Constants.XpKillAnimal);
                    QuestKillDataSend();
                    Invoke("initNewAndDestroyOld", 4f);
                    
                    Destroy(HealthSystem);

                    //Animal Died ONE Hit
                    squirrelDeath();

                    
                    //ifPlayer Tag new Else Tag Dead
                    if (GetComponent<Controller>())
                    {
                        gameObject.tag = "JoinClan";

                    }
                    else
                    {
                        GetComponent<CapsuleCollider>().enabled = true;
                        GetComponent<Rigidbody>().isKinematic = true;
                        gameObject.GetComponent<NavMeshAgent>().enabled = false;
                        gameObject.tag = "Dead";

                        if (QualitySetting.Instance.Blood)
                        {
                            GameObject BloodSpread = (GameObject)Instantiate(Resources.Load("Effects/bloodSpread"), transform.position, Quaternion.identity);
                            BloodSpread.transform.parent = gameObject.transform;
                        }
                    }
                }
            }
        } 
    }
    
    /// <summary>
    /// To spwan new AI with same name of the animals who has dead four second ago
    /// </summary>
	private void initNewAndDestroyOld(){

		// Respawn only happens if an object named after this animal plus "Area" exists; "(Clone)"
		// is stripped so the prefab name and area name match.
		if (GameObject.Find (gameObject.name.Replace("(Clone)",string.Empty)+"Area")) {
			// The new animal lands up to 20 units off on x and 40 on z from the area centre, with
			// y unchanged.
			GameObject respawned = (GameObject)Instantiate (Resources.Load ("FOXNPC/"+gameObject.name.Replace("(Clone)",string.Empty)), GameObject.Find (gameObject.name.Replace("(Clone)",string.Empty)+"Area").transform.position+new Vector3(Random.Range(-20,20),0,Random.Range(-40,40)), Quaternion.identity);
			// The name is reset so the clone's own death finds the same prefab and area again.
			respawned.name = gameObject.name.Replace ("(Clone)", string.Empty);
		}
	}

    /// <summary>
    /// To eat dead animal
    /// </summary>
	public void EatObject(){
		// Only corpses tagged "Dead" can be eaten; each call takes one bite from DeadPack.
		if (gameObject.tag == "Dead") {
			DeadPack --;
			// Once the bites run out, the eat and grab buttons are hidden, the eat quest is
			// checked and the body is destroyed.
			if (DeadPack <= 0) {
				UIReferenceManager.Instance.HideButton ("Grab");
				DeadPack= 0;
				gameObject.tag = "Untagged";
				UIReferenceManager.Instance.HideButton ("Eat");
				if (gameObject.GetComponent<CapsuleCollider> ()) {
					gameObject.GetComponent<CapsuleCollider> ().enabled = false;
					gameObject.GetComponent<NavMeshAgent> ().enabled = false;
					gameObject.GetComponent<Rigidbody> ().isKinematic = false;
				}
				//QuestCheck
				QuestManager.Instance.EatQuestCheck(gameObject.name);

				Destroy (gameObject);
			}
		}
	}

    /// <summary>
    /// To reset hit counter
    /// </summary>
	public void ResetHit(){
		ishit = false;
	}

    /// <summary>
    /// Destroy health system when not hit for 2 second
    /// </summary>
	public void DestroyHealthSystem(){
		Destroy (HealthSystem);
	}

    /// <summary>
    /// Function used to attack player if colliding or under AI control 
    /// </summary>
	public void Attack(){
		if (GameObject.FindWithTag ("Player")) {
			PlaySound();
			Player = GameObject.FindWithTag ("Player").GetComponent<Controller> ();
			HitObject = Player.gameObject;
			Player.gethit (damge);
		}
	}




    private void FixedUpdate()
    {
        if (IsDeath)
            return;
        // Regeneration only runs while below maximum and alive; IncreseInHealth also skips it at
        // zero health.
        if (getHealth() < Health)
        {
            Update_IncreaseHealth();
        }
    }

	#region HealthIncreaser
    //Use of time to increase health of animal after it drops
	public void Start_Health(){
		// The delay between regeneration steps is a tenth of Constants.IncreaseEnemyHealthBy; each
		// call also restarts the timer so a hit postpones healing.
		Healthdelay = Constants.IncreaseEnemyHealthBy / 10;
		HealthStartTime = Time.time;
	}

    /// <summary>
    /// Increse animal health
    /// </summary>
	public void Update_IncreaseHealth(){
		HealthcurrentTime = Time.time - HealthStartTime;
		IncreseInHealth (HealthTimeRecord ());
	}

	public float HealthTimeRecord(){

		// Health rises by 0.01 once per elapsed delay; if the delay were 0.5 seconds that is 0.02
		// health per second.
		if (HealthcurrentTime > Healthdelay) {
			HealthcurrentTime = 0;
			HealthStartTime = Time.time;
			return HealthIncreaseby;
		}else{
			return 0;
		}
	}
		
	public void IncreseInHealth(float Value){
		if (getHealth () > 0) {
			setHealth (getHealth () + Value);
			// Regeneration is capped at the Health maximum.
			if (getHealth () >= Health) {
				setHealth (Health);
			}
		}
	}
    #endregion

	#region ClanIssue
    /// <summary>
    /// This function chnage behavoiur of a animal whn hit
    /// </summary>
	public void JoinClan(){
		// The integer Random.Range picks any index from 0 up to Length minus 1.
		string Name = Constants.Lion_Names [Random.Range (0, Constants.Lion_Names.Length)];
		if (!GetComponent<Controller> ().isFemale) 
		{
			GameObject PartnerMale = (GameObject)Instantiate (Resources.Load ("FOXNPC/FoxMalePartner"), transform.position, transform.rotation);
			PartnerMale.GetComponent<Controller> ().Name = Name;
			PartnerMale.name = Name;
			// The save key is the wild animal's name plus the time in ticks, so two partners from
			// animals of the same name still get keys of their own.
			PartnerMale.GetComponent<Controller> ().DataKey = gameObject.name + System.DateTime.Now.Ticks;
			PartnerMale.GetComponent<Controller> ().SaveData ();

		} 
		else 
			if (GetComponent<Controller> ().isFemale) 
		{
			GameObject PartnerFemale = (GameObject)Instantiate (Resources.Load ("FOXNPC/FoxFemalePartner"), transform.position, transform.rotation);
			PartnerFemale.GetComponent<Controller> ().Name = Name;
			PartnerFemale.name = Name;
			PartnerFemale.GetComponent<Controller> ().DataKey = gameObject.name + System.DateTime.Now.Ticks;
			PartnerFemale.GetComponent<Controller> ().SaveData ();
		}


		//WorldCofig, Wild Clan And Clan Status
		GameObject.FindWithTag ("Player").GetComponent<Controller> ().SaveData ();
		// The wild animal is removed once its partner copy exists.
		Destroy (gameObject);
	}
	#endregion




	#region Quest
	private void QuestKillDataSend(){
		QuestManager.Instance.KillQuestCheck (gameObject.name);
	}
	#endregion

    #region Special
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Water")
        {
            // The current speed is stored before being forced to 3 so OnTriggerExit can restore
            // it. An agent already sunk by another water trigger keeps the speed it stored there.
            if (GetComponent<NavMeshAgent>().baseOffset != -0.5f)
                storeSpeed = (float)GetComponent<BehaviorTree>().GetVariable("Speed").GetValue();

            // The agent sinks by half a unit in water and returns to its normal offset on exit.
            GetComponent<NavMeshAgent>().baseOffset = -0.5f;
            GetComponent<BehaviorTree>().SetVariableValue("Speed", 3f);
           
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Water")
        {
            GetComponent<NavMeshAgent>().baseOffset =  -0.03f;
            GetComponent<BehaviorTree>().SetVariableValue("Speed", storeSpeed);
        }
    }

    /// <summary>
    /// Squirrel death map to spwan on grounds
    /// </summary>
    private void squirrelDeath()
    {
        if (this.gameObject.name.Contains("Squirrel"))
        {
            // Squirrels are rotated on death so the body lies on the ground.
            transform.localEulerAngles = new Vector3(-5, -90, -75);
        }
    }
    #endregion
}
