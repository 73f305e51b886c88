/*
 * Drives one animal unit that derives from Animal. While it is the active player it reads
 * cross-platform input each physics step to move, turn, sprint against stamina, eat, drink, rest
 * and attack. While it is not, a partner behavior tree and a nav-mesh agent drive it. UI presses
 * arrive as strings in UIButtonPress and start timed chains built with Invoke, such as Sleep,
 * StartTimeTravel, EndTimeTravel, ResetWakeup, or ElectricAttackOnSelectedTarget, the FixedUpdate
 * range checks, ElectricJumpEffect, SpecialPounceAttack, ResetSpecialAttack, disableNavMesh. Flags
 * such as isPee, isMate, eating, drinking, isAttacking and isResting are the state these timers
 * set and clear, and FixedUpdate returns early while they block input. Start must cache the
 * rigidbody, collision and stats components before most methods work, and enemy-flagged units skip
 * that step.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.Utility;
using UnityStandardAssets.CrossPlatformInput;

public class Controller : Animal {
	/// <summary>
	/// Current forward speed used by PlayerMovement; sprint, grab and stamina reset overwrite it
	/// and later restore it from StoreWalkSpeed.
	/// </summary>
	public float WalkSpeed = 3f;
	/// <summary>
	/// Copied into WalkSpeed when the Sprint button turns sprinting on.
	/// </summary>
	public float SprintSpeed = 3f;
	public float stickToGroundHelperDistance = 0.5f; 
	public float groundCheckDistance = 0.01f;
	public bool canRun = true;
    /// <summary>
    /// Passed to setSpeed in Start.
    /// </summary>
    public int speed=0;
    public int damge=0;
    /// <summary>
    /// Starting health and also the maximum given to the health bar; revive code restores health to
    /// this value.
    /// </summary>
    public int Health=0;
    public bool IsDeath=false;
    public bool IsEnemy=false;
    public bool IsHit=false;
    /// <summary>
    /// Set in Start to Constants.PlayerRunSpeed plus Agility minus 4, so Agility 6 adds 2;
    /// AttackButtonPress overwrites it with StoreWalkSpeed.
    /// </summary>
    public float RunSpeed;
    public GameObject SpeedEffect;
    public GameObject PeeEffect;
    public GameObject MateEffect;
    public GameObject FlyEffect;
    /// <summary>
    /// Replaced in Start by the main camera's SmoothFollow; ResetCameraRotationOnMove eases its
    /// RotationY back toward zero.
    /// </summary>
    public SmoothFollow CameraSmoothFollow;
    public AudioClip RoarSound;
    private float StoreWalkSpeed;
    /// <summary>
    /// Distance to LockedObject, recomputed every physics step during the electric chase and
    /// compared against the range picked from StartDistance.
    /// </summary>
    private float ElectricObjDistance;
    /// <summary>
    /// Which ClawSplash button (1 to 3) was shown, kept so the delayed DisableClaw hides the same
    /// one.
    /// </summary>
    private int ClawNumber;
    /// <summary>
    /// Time a hold to eat or drink began.
    /// </summary>
    private float eatStartTime;
    /// <summary>
    /// Seconds since startTime, read by EatTimeChange to decide whether the fill advances this
    /// step.
    /// </summary>
    private float eatCurrentTime;

    #region Charector
	public bool m_Jumping=false;
	
	public bool m_IsGrounded=false;
    private float runtime = 0f;
	/// <summary>
	/// Pressing Sleep clears isWakeUp until ResetWakeup sets it again, and FixedUpdate ignores
	/// input while isWakeUp is false.
	/// </summary>
	public bool isSleeping=false;
	public bool isWakeUp=false;
	/// <summary>
	/// Set by both Pee and Roar, so either blocks movement input until ResetPee or ResetRoar clears
	/// it.
	/// </summary>
	public bool isPee=false;
    public bool isRoar = false;
    public bool isMate =false;
    /// <summary>
    /// Set by GoToRestMode after 10 s without forward input; ResetResting clears it and hides
    /// FlyEffect.
    /// </summary>
    public bool isResting = false;
    /// <summary>
    /// True from the start of an electric attack until disableNavMesh, while the nav-mesh agent
    /// rather than input moves the unit.
    /// </summary>
    public bool isElectricAttack = false;
    /// <summary>
    /// True while a grabbed object is attached; movement is slowed and backward walking plays the
    /// Sneak blend.
    /// </summary>
    public bool isGrabed=false;
    /// <summary>
    /// The enemy picked by a power or electric attack; the attack's finishing method reads it and
    /// then sets it to null.
    /// </summary>
    public GameObject LockedObject;
    /// <summary>
    /// Stays true from ElectricAttackOnSelectedTarget until a trigger range is reached, so
    /// ElectricJumpEffect fires only once per chase.
    /// </summary>
    bool measureDistance = false;
    /// <summary>
    /// Lets the tutorial joystick event be logged only on the first forward move of this instance.
    /// </summary>
    bool FirstTimeMove = false;
    public bool eating=false;
    private bool drinking = false;
    /// <summary>
    /// Fill progress shared by eating and drinking; both reset it to 0 and set maxEatUnits to 2
    /// when they start.
    /// </summary>
    public float CurrentEatUnits;
    public float maxEatUnits;
    /// <summary>
    /// Only the unit with isActive true reads input; FixedUpdate returns at once for the others.
    /// </summary>
    public bool isActive=false;
    public bool isAIActive = false;

    /// <summary>
    /// Toggled by the ElectricAttack button; while true, target markers are on the HUD.
    /// </summary>
    public bool activeElectricAttack=false;
	/// <summary>
	/// Set while an attack lands and cleared by ResetAttack or the finishing methods; FixedUpdate
	/// skips input while it is set.
	/// </summary>
	private bool isAttacking=false;

	#endregion

    #region Geter
    //--------------- Charactor Info

    private Rigidbody PlayerRigidbody;

	/// <summary>
	/// First capsule collider on the object, re-fetched and enabled when this unit becomes the
	/// player.
	/// </summary>
	private CapsuleCollider m_Capsule;

	private Vector3 PlayerPosition;

	private Vector3 m_GroundContactNormal;

    /// <summary>
    /// Run particle effect made in Start and parented to the unit; ShowRunEffect turns it on and
    /// off.
    /// </summary>
    private GameObject RunEffect;
    /// <summary>
    /// Optional child named foot whose particles are turned to face the unit's heading.
    /// </summary>
    private GameObject FootEffect;

    /// <summary>
    /// Target state for the field of view that smoothTransition eases toward: wide near 80 while
    /// sprinting or chasing, narrow near 70 otherwise.
    /// </summary>
    private bool widenView = false;

	/// <summary>
	/// Joystick input: x turns, y drives speed, stamina drain and the rest timer.
	/// </summary>
	private Vector2 _Move;

    private LevelManager levelManager;
    /// <summary>
    /// Health bar handler; it stays unset until setHelathForAll runs 0.1 s after Start.
    /// </summary>
    private PlayerHealthSystem PlayerHealth;
    private PlayerStatsSystem PlayerStats;
    private PlayerCollisionSystem _collisionSystem;

    #endregion

    private float offset;
	//--------------- Player Behavior
	private float StartDistance;
	/// <summary>
	/// Behavior tree that drives this unit while it is a partner; it is turned off when the unit
	/// becomes the player.
	/// </summary>
	public BehaviorTree PartnerAI;
	/// <summary>
	/// Turned off when this unit is the target of an electric attack.
	/// </summary>
	public BehaviorTree EnemeyAI;

	/*For Loading */
	public string DataKey; 
	/// <summary>
	/// Pipe-separated save string read by SetData: key, name, gender, position in the form read by
	/// getVector3, then a hex colour.
	/// </summary>
	public string Data;
	public string Name;
	private string Gender;
	private Vector3 StartPosition;
	private string TintColor;
	public Transform GrabPoint;
    /// <summary>
    /// Materials SetTexture puts on the Red Fox mesh for male and female units.
    /// </summary>
    public Material Male;
    public Material Female;

	//--------------- Charactor Move

    public float JumpForce = 5f;

	/*Stamina Behavior*/
	private bool staminaRecord=false;
	/// <summary>
	/// Seconds since startTime, compared with delay by TimeChange and TimeChangeIncrease.
	/// </summary>
	private float currentTime;
	/// <summary>
	/// Seconds between stamina ticks, taken in Start from Constants.StaminaDescreaseLevel for the
	/// current level.
	/// </summary>
	public float delay;
	/// <summary>
	/// Time of the last stamina or eat/drink tick; EatTimeChange and the stamina methods all reset
	/// this same field.
	/// </summary>
	private float startTime;

    public void Start()
    {
        // Enemy units skip all setup, so their cached components stay unset; JoinClanAgain clears
        // IsEnemy and calls Start again to finish setup.
        if (IsEnemy)
            return;

        _collisionSystem = GetComponent<PlayerCollisionSystem>();

        PlayerStats = GetComponent<PlayerStatsSystem>();

		// Needs a scene object tagged LevelManager carrying LevelManager and PlyerSaveData.
		levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();

		levelManager.GetComponent<PlyerSaveData>().SetPride ();
		//This Effect is to run effect on Player when it is running
		RunEffect = (GameObject)Instantiate(Resources.Load("Effects/RunEffect"), this.transform.position, new Quaternion(180f, 0f, 0f, 1f)  ); 
		RunEffect.transform.parent = this.gameObject.transform;
		RunEffect.SetActive (false);

        if (this.gameObject.transform.FindChild("foot"))
        {
            FootEffect = this.gameObject.transform.FindChild("foot").gameObject;
        }

        //---------- Cache component to spped up process

        CharactorAnimator = GetComponent<Animator>();

		m_Capsule = GetComponents<CapsuleCollider>()[0];

		PlayerRigidbody = GetComponent<Rigidbody>();

        CameraSmoothFollow = Camera.main.GetComponent<SmoothFollow>();


        //----------- Set value
        setSpeed(speed);

		setHealth(Health);

        // Damage is PlayerMakeDamage plus dexterity minus 4; dexterity 4 gives the base value and
        // dexterity 7 adds 3.
        setDamageAmount(Constants.PlayerMakeDamage + (UserPrefs.dexterity - 4));

        RunSpeed = Constants.PlayerRunSpeed + (UserPrefs.Agility - 4);
        
		PlayerPosition = this.transform.position;

		// StoreWalkSpeed keeps the starting WalkSpeed, so sprint, grab and stamina reset can bring
		// the speed back.
		StoreWalkSpeed = WalkSpeed;

		runtime = 2f;

        // UserPrefs.CurrentLevel must be a valid index into StaminaDescreaseLevel.
        delay = (Constants.StaminaDescreaseLevel[UserPrefs.CurrentLevel]);

        /*Start  in wakeup mode*/
        isSleeping = false;
		isMate = false;
		isPee = false;
		isWakeUp = true;
        IsHit = false;

        // An inactive unit is a partner, so its tree is told who it is and whom to follow; the
        // active one gets a nav-mesh obstacle so partners path around it.
        if (isActive == false)
        {
            PartnerAI.SetVariableValue("Self", this.gameObject);
            PartnerAI.SetVariableValue("MainPlayer", GameObject.FindWithTag("Player"));
        }
        else
        {
			GetComponent<NavMeshObstacle>().enabled = true;
        }

        PlayerStats.setActivePlayerAtTop();

       // Invoke finds the method by its name string, so renaming setHelathForAll requires changing
       // this string too.
       Invoke("setHelathForAll",0.1f);
    }

	/// <summary>
	/// Expects at least five '|' fields, for example "k|Rex|M|(1.5,0,2)|&lt;hex&gt;"; fewer fields
	/// make the index throw.
	/// </summary>
	public void SetData(){
		string [] split = Data.Split('|');
		DataKey = split[0];
		Name = split[1];
		Gender = split[2];
		StartPosition = getVector3 (split [3]);
		TintColor = split [4];
		this.gameObject.name = Name;
		/*Gender*/
		if (Gender.Contains ("M"))
			isFemale = false;
		if (Gender.Contains ("F"))
			isFemale = true;
		/*StartPosition*/
		this.gameObject.transform.position = StartPosition;
		/*Color*/
		Color TargetColor = new Color ();
		// The tint is applied only when the hex string parses, so a bad colour keeps the current
		// material colour.
		if (Color.TryParseHexString (TintColor, out TargetColor)) {
			this.gameObject.transform.FindChild("Red Fox").GetComponentInChildren<SkinnedMeshRenderer> ().material.color = TargetColor;
		}
	}

	/// <summary>
	/// Replaces the whole material on the Red Fox child's skinned mesh, so any earlier tint from
	/// SetData is lost.
	/// </summary>
	public void SetTexture(bool isMale){
		if (isMale == true) {
            this.gameObject.transform.FindChild("Red Fox").GetComponentInChildren<SkinnedMeshRenderer>().material = Male;
		}
		if (isMale == false) {
            this.gameObject.transform.FindChild("Red Fox").GetComponentInChildren<SkinnedMeshRenderer>().material = Female;
		}
	}

	/// <summary>
	/// Writes the same fields SetData reads; the colour goes out as RGB hex, so alpha is not saved.
	/// </summary>
	public void SaveData(){
		if (DataKey == null) {
			// A new key is the object name plus the time in ticks, so two units with the same name
			// still get keys of their own.
			DataKey = this.gameObject.name+System.DateTime.Now.Ticks;
		}
		/*Gender*/
		if (isFemale == true) 
			Gender = "F";
		else
			Gender = "M";
		/*For Gana saving Call*/

		GameObject.FindWithTag ("LevelManager").GetComponent<PlyerSaveData> ().SaveUnit (
			DataKey, 
			Name, 
			Gender, 
			this.transform.position, 
			this.gameObject.transform.FindChild("Red Fox").GetComponentInChildren<SkinnedMeshRenderer> ().material.color.ToHexStringRGB ()
		);
	}

	/// <summary>
	/// Drops the first and last character and splits on commas, so "(1.5,0,2)" gives (1.5, 0, 2);
	/// fewer than three parts throws.
	/// </summary>
	public Vector3 getVector3(string rString)
	{
		string[] temp = rString.Substring(1, rString.Length-2).Split(',');
		float x = float.Parse(temp[0]);
		float y = float.Parse(temp[1]);
		float z = float.Parse(temp[2]);
		return new Vector3(x, y, z);
	}

    /*This is call when player is changed*/
    public void StartCallWhenPlayerChange()
    {
        // Points every partner whose tree is enabled, and every enemy tree, at whichever object
        // now has the Player tag, and re-caches each partner's rigidbody and collision system.
        Controller[] controllers= FindObjectsOfType<Controller>();
        foreach (Controller NPCPlayer in controllers)
        {
            if (NPCPlayer.PartnerAI.enabled == true)
            {
                NPCPlayer.PartnerAI.SetVariableValue("Self", NPCPlayer.gameObject);
                NPCPlayer.PartnerAI.SetVariableValue("MainPlayer", GameObject.FindWithTag("Player"));
                NPCPlayer.PlayerRigidbody =NPCPlayer.GetComponent<Rigidbody>();
                NPCPlayer._collisionSystem = NPCPlayer.GetComponent<PlayerCollisionSystem>();
            }
        }

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject Target in enemies)
        {
            // Each Enemy-tagged object must carry a BehaviorTree.
            Target.GetComponent<BehaviorTree>().SetVariableValue("PlayerTarget",GameObject.FindWithTag("Player"));
        }
    }

    private void setHelathForAll()
    {
        // Runs after the 0.1 s delay set in Start so the stats system has its handler before the
        // bar is filled with current and maximum health.
        PlayerHealth = PlayerStats.PlayerStatsHandler;
        PlayerHealth.setHealth(getHealth(),Health);
    }

	/// <summary>
	/// Order matters: the electric chase is handled first, then ground, eat and drink progress,
	/// then a gate that drops input while the unit is busy, then stamina, movement and the rest
	/// timer.
	/// </summary>
	private void FixedUpdate(){

		if (IsEnemy)
			return;
		
		if (isActive == false)
			return;
        if (isElectricAttack && measureDistance)
        {
            // The target is chased at its world position, with a parent or without, matching how
            // StartDistance was measured in ElectricAttackOnSelectedTarget.
            ElectricObjDistance = Vector3.Distance(this.transform.position, LockedObject.transform.position);
            GetComponent<NavMeshAgent>().SetDestination(LockedObject.transform.position);

            // Trigger range grows with the start distance: over 80 m the jump fires under 25 m, 30
            // to 80 m under 18 m, 30 m or less under 9 m. A chase starting at 50 m jumps once
            // within 18 m.
            if (StartDistance > 80f)
            {
                if (ElectricObjDistance < 25f)
                {
                    measureDistance = false;
                    ElectricJumpEffect();
                }

            }

            if (StartDistance <= 80f && StartDistance > 30f)
            {
                if (ElectricObjDistance < 18f)
                {
                    measureDistance = false;
                    ElectricJumpEffect();
                }
            }

            // Any frame where this short-range test fails returns here, so during the chase, and
            // on the frame a longer-range jump fires, the rest of the step is skipped.
            if (StartDistance <= 30f && ElectricObjDistance < 9f)
            {
                measureDistance = false;
                ElectricJumpEffect();
            }
            else
            {
                return;
            }
        }
        GroundCheck ();

		// Eat and drink progress run before the busy gate, so a fill in progress keeps advancing
		// even though eating or drinking blocks movement.
		EatingProgress ();

        DrinkingProgress();

        if (!isWakeUp || isSleeping || isPee || isMate || drinking || eating || _collisionSystem.ishitRagdoll)
            return;

		if(isAttacking)
			return;

		//This is for Stamina Description
		if(staminaRecord && _Move.y >0f){
			DescreasePlayerStamina();
		}

		// Running out of stamina forces sprint off and restores speed and camera.
		if(PlayerStats.getCurrentStamina()<=0){

            ResetStamina();
		}

		// Holding Space calls the attack once per physics step.
		if (Input.GetKey (KeyCode.Space)) {
			AttackButtonPress ();
		}
        
        // Turning input is frozen while resting, but vertical input is still read so pushing
        // forward ends the rest in the branch at the bottom.
        if (isResting == false)
        {
            _Move.x = CrossPlatformInputManager.GetAxis("Horizontal");
        }

		_Move.y = CrossPlatformInputManager.GetAxis("Vertical");
		if(isActive==true && IsDeath==false && isResting==false){
			PlayerMovement(_Move);
		}

        smoothTransition();

		// Busy states cancel any pending rest and end a current rest 0.1 s later.
		if(isPee || _collisionSystem.isSwim
		||isMate||IsDeath
		||eating||isAttacking
		||_collisionSystem.TargetObject!=null ||isGrabed){

			CancelInvoke ("GoToRestMode");
			if(isResting==true && !IsInvoking("ResetResting")){
				Invoke("ResetResting",0.1f);
			}
		}

		/* Cheack for Stamina decrease by its previous state and calm down*/
		if((_collisionSystem.isSprint && _Move.y == 0f) || !_collisionSystem.isSprint){
			IncreasePlayerStamina();
		}

		// With no forward input a rest is queued for 10 s later, and GoToRestMode checks input and
		// attack state again when it fires.
		if(_Move.y == 0){
			if(
				!isResting ||
				!isPee	||
				!_collisionSystem.isSwim  ||
				!isMate  ||
				!IsDeath  ||
				!eating ||
				!isAttacking ||
				_collisionSystem.TargetObject == null ||
				!isGrabed)
                {
			    	// The IsInvoking check stops a new 10 s timer from being queued on every
			    	// physics step.
			    	if(!IsInvoking ("GoToRestMode")){
					    Invoke("GoToRestMode",10f);
			    }
		    
		    }
		}else{
			// Any forward or backward input cancels the pending rest and ends a current rest after
			// 0.1 s.
			CancelInvoke("GoToRestMode");
			if(isResting==true && !IsInvoking("ResetResting")){
				Invoke("ResetResting",0.1f);
			}
		}
	}


    /// <summary>
    /// Turns sprint off: stops the stamina clock, restores walking speed, narrows the view and
    /// resets the Sprint button sprite.
    /// </summary>
    public void ResetStamina()
    {
        _collisionSystem.isSprint = false;
        staminaRecord = false;
        WalkSpeed = StoreWalkSpeed;
        widenView = false;
        
        SingletonForScripts<UIReferenceManager>.Instance.ChangeSpriteTo("Sprint", "sprint-up");
    }

    /// <summary>
    /// Eases the main camera's field of view by 20 degrees per second, about 0.33 degrees per frame
    /// at 60 fps, up to 80 while widenView is set and down to 70 otherwise. Needs objects named
    /// skyCam and GroundCam, which are set one step beyond the main camera.
    /// </summary>
    private void smoothTransition()
    {
        
        if (widenView == true && Camera.main.fieldOfView <=80)
        {
            Camera.main.fieldOfView = Camera.main.fieldOfView + Time.deltaTime * 20;
            GameObject.Find("skyCam").GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView + Time.deltaTime * 20;
            GameObject.Find("GroundCam").GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView + Time.deltaTime * 20;
        }

        if (widenView == false && Camera.main.fieldOfView >70)
        {
            Camera.main.fieldOfView = Camera.main.fieldOfView - Time.deltaTime * 20;
            GameObject.Find("skyCam").GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView - Time.deltaTime * 20;
            GameObject.Find("GroundCam").GetComponent<Camera>().fieldOfView = Camera.main.fieldOfView - Time.deltaTime * 20;
        }
    }

    /// <summary>
    /// Moves toward a point 40 units along world z, not along the facing, covering 3 × deltaTime of
    /// the gap each call.
    /// </summary>
    private void JumpForword()
    {
        Vector3 target = this.transform.position;
        target.z = target.z + 40f;

        this.transform.position =Vector3.Lerp(this.transform.position, target , 3f * Time.deltaTime);
    }

    private void ResetCameraRotationOnMove()
    {
        // RotationY is moved toward zero at 25 degrees per second while the unit moves forward.
        if (CameraSmoothFollow.RotationY > 0f)
        {
            CameraSmoothFollow.RotationY -= 25f * Time.deltaTime;
        }
        else if (CameraSmoothFollow.RotationY < 0f)
        {
            CameraSmoothFollow.RotationY += 25f * Time.deltaTime;
        }else if (CameraSmoothFollow.RotationY < 1f && CameraSmoothFollow.RotationY > -1f)
        {
            CameraSmoothFollow.RotationY = 0;
        }
    }

	/// <summary>
	/// Conditions are checked again when the timer fires, since input or attack state may have
	/// changed during the 10 s.
	/// </summary>
	private void GoToRestMode(){
		if(_Move.y ==0  && !isAttacking 
            && IsHit == false){
            isResting =true;
            if (FlyEffect)
            {
                FlyEffect.SetActive(true);
            }
			PlayAnimation("Rest");
		}
	}

    private void ResetHit()
    {
        SingletonForScripts<UIReferenceManager>.Instance.HideButton("BloodSplash");
    }

	/// <summary>
	/// Queued 0.1 s after a hit so FixedUpdate stops skipping input.
	/// </summary>
	private void ResetAttack(){
		isAttacking =false;
	}

	/// <summary>
	/// Puts every partner to sleep, starts the game manager's time travel, and ends it 6 s later.
	/// </summary>
	private void StartTimeTravel(){
		GameObject [] partners =GameObject.FindGameObjectsWithTag ("PlayerPartner");
		foreach (GameObject partner in partners) {

			partner.GetComponent<Controller> ().SleepPlayerPartner (true);
		}
		SingletonForScripts<GameManager>.Instance.Start_TimeTravel ();
		Invoke ("EndTimeTravel", 6f);
	}

	/// <summary>
	/// Grants sleep XP and plays the wake animation; input returns one second later in ResetWakeup.
	/// </summary>
	private void EndTimeTravel(){

		levelManager.IncreaseInXp (Constants.XpSleep);
		Invoke("ResetWakeup",1f);
		PlayAnimation ("Wakeup");
	}

	/// <summary>
	/// Restores input, HUD and the Sleep button, and wakes every partner again.
	/// </summary>
	private void ResetWakeup(){
		isWakeUp =true;

		SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
		SingletonForScripts<UIReferenceManager>.Instance.ShowButton ("Sleep");

		
		GameObject [] partners =GameObject.FindGameObjectsWithTag ("PlayerPartner");
		foreach (GameObject partner in partners) {

			partner.GetComponent<Controller> ().SleepPlayerPartner (false);
		}
        
	}

	private void ResetEating(){
		eating = false;
    }
	/// <summary>
	/// Gives 25 XP when thirst was below half of MaxThirst (MaxThirst*2/4) and 2 XP otherwise; with
	/// MaxThirst 100 and thirst 40 that is 25. Thirst then rises by 9.
	/// </summary>
	private void ResetDrinking(){
        if (PlayerStats.CurrentThirst < ((PlayerStats.MaxThirst * 2 )/ 4))
        {
            levelManager.IncreaseInXp(25f);
        }
        else
        {
            levelManager.IncreaseInXp(2f);
        }
        PlayerStats.IncreaseInThirst (9f);
		SingletonForScripts<QuestManager>.Instance.TaskQuestCheck ("Water");
		drinking = false;
	}

	/// <summary>
	/// Called 0.5 s after the Pee animation starts, so the effect lines up with it.
	/// </summary>
	private void Startpee(){
		PeeEffect.SetActive (true);
	}

    /// <summary>
    /// Roar borrows isPee to block input, so clearing both here gives control back.
    /// </summary>
    private void ResetRoar()
    {
        isPee = false;
        isRoar = false;
    }

	/// <summary>
	/// Runs 3 s after Pee: grants area-marking XP, swaps the Pee button for Sleep and ends the pee
	/// state.
	/// </summary>
	private void ResetPee(){
		levelManager.IncreaseInXp (Constants.XpMarkArea);
			SingletonForScripts<UIReferenceManager>.Instance.HideButton ("Pee");
		SingletonForScripts<UIReferenceManager>.Instance.ShowButton ("Sleep");
		PeeEffect.SetActive (false);
		isPee = false;
	}

	/// <summary>
	/// Undoes MateScene 3 s after it starts, giving the mate back its AI, collider and physics and
	/// resetting the camera; nothing happens when MateEffect is not assigned.
	/// </summary>
	private void ResetMate(){
		if (MateEffect) {
			isMate =false;
			if (_collisionSystem.MateObject) {

				_collisionSystem.MateObject.GetComponent<Controller> ().PartnerAI.enabled = true;
				_collisionSystem.MateObject.GetComponent<CapsuleCollider> ().enabled = true;
				_collisionSystem.MateObject.GetComponent<Rigidbody> ().isKinematic = false;

			}
			MateEffect.SetActive (false);
			SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
			Camera.main.GetComponent<SmoothFollow> ().RotationY = 0;
            Camera.main.GetComponent<SmoothFollow>().distance = 8;
			_collisionSystem.MateObject = null;


		}
	}

    private void ResetResting()
    {
        if (FlyEffect)
        {
            FlyEffect.SetActive(false);
        }
        isResting = false;
    }

	/// <summary>
	/// Forward speed comes from the input band: below 0.5 it is WalkSpeed×y; at 0.5 or more it is
	/// WalkSpeed×y×1.3, or ÷1.6 when sneaking or swimming. Backward is WalkSpeed×|y|÷2 when
	/// sneaking and ÷6 otherwise. With WalkSpeed 3 and y 0.8 that is 3.12 units/s, or 1.5 when
	/// swimming.
	/// </summary>
	private void PlayerMovement(Vector2 Direction){

		PlayerPosition = this.transform.position;
		PlayerPosition.y -= 10f;

        /*For speed increase*/
        ShowRunEffect(Direction.y);

		if (Direction.y > 0) {

            /*If player is in water*/
			if (_collisionSystem.isSwim) {
				SingletonForScripts<SoundManager>.Instance.playAnimalSound ("Water");
			} else {
				SingletonForScripts<SoundManager>.Instance.playAnimalSound ("Run");
			}
			// The touch-drag camera works only while not moving forward, so it does not fight the
			// rotation reset.
			Camera.main.GetComponent<TouchCamera> ().enabled = false;
			ResetCameraRotationOnMove ();
            if (!FirstTimeMove)
            {
                FirstTimeMove = true;
                SingletonForScripts<GAManager>.Instance.LogDesignEvent("Tutorial:JoystickMove");

            }

        } else {
			Camera.main.GetComponent<TouchCamera> ().enabled = true;
			SingletonForScripts<SoundManager>.Instance.playAnimalSound ("Stop");
		}

		// Zero input falls through to the last branch and moves by zero, so this call also stops
		// the unit.
		if (Direction.y > 0f && Direction.y <0.5f) {
			PlayerRigidbody.MovePosition (this.transform.position + this.transform.forward * Time.deltaTime * WalkSpeed*Mathf.Abs (Direction.y));
		}
		else if(Direction.y >= 0.5f && !_collisionSystem.isSneak&&!_collisionSystem.isSwim){
			PlayerRigidbody.MovePosition(this.transform.position+this.transform.forward*Time.deltaTime*WalkSpeed*Mathf.Abs(Direction.y*1.3f));
		}else if(Direction.y >= 0.5f && _collisionSystem.isSneak || Direction.y >= 0.5f && _collisionSystem.isSwim){
			PlayerRigidbody.MovePosition(this.transform.position+this.transform.forward*Time.deltaTime*WalkSpeed*Mathf.Abs(Direction.y/1.6f));
		}
		else if(Direction.y <0 && _collisionSystem.isSneak){
			PlayerRigidbody.MovePosition(this.transform.position+(-this.transform.forward)*Time.deltaTime*WalkSpeed*Mathf.Abs(Direction.y/2f));
		}
		else{
			PlayerRigidbody.MovePosition(this.transform.position+(-this.transform.forward)*Time.deltaTime*WalkSpeed*Mathf.Abs(Direction.y/6f));
        }

		// Turning, animation and ground sticking run after the move on every call, including the
		// zero-input calls other methods make to stop the unit.
		PlayerRotation ();

		PlayAnimationWalk (Direction.y);

		StickToGroundHelper ();
	}

    /*For running effect*/
    private void ShowRunEffect(float value)
    {
        if (RunEffect == null)
        {
            return;
        }

        if (FootEffect)
            offset =   this.transform.eulerAngles.y - FootEffect.GetComponent<ParticleSystem>().startRotation * Mathf.Rad2Deg;
        if (FootEffect)
        {
            if (value > 0)
            {
                FootEffect.SetActive(true);
                //Intial
                FootEffect.GetComponent<ParticleSystem>().startRotation = this.transform.eulerAngles.y * Mathf.Deg2Rad;

                FootEffect.transform.GetChild(0).GetComponent<ParticleSystem>().startRotation = this.transform.eulerAngles.y * Mathf.Deg2Rad;
            }
            else
            {
                FootEffect.SetActive(false);
            }
        }
        if (value > 0.5 && !isGrabed)
        {
            RunEffect.SetActive(true);
        }else
        {
            RunEffect.SetActive(false);
        }
    }

	/// <summary>
	/// Clearing drag and vertical velocity first makes the jump height the same whether the unit
	/// was rising or falling.
	/// </summary>
	private void PlayerJump(){
        PlayerRigidbody.drag = 0f;
        PlayerRigidbody.velocity = new Vector3(PlayerRigidbody.velocity.x, 0, PlayerRigidbody.velocity.z);
        PlayerRigidbody.AddForce(new Vector3(0, JumpForce, 0), ForceMode.Impulse);
    }

    /// <summary>
    /// If anything lies within 1 unit below, vertical velocity is forced to -5 so the unit stays on
    /// slopes instead of drifting off them.
    /// </summary>
    private void StickToGroundHelper()
    {
        RaycastHit hitInfo;
        if (Physics.Linecast(transform.position,new Vector3 (transform.position.x,transform.position.y-1f,transform.position.z), out hitInfo))
        {
            PlayerRigidbody.velocity = new Vector3(PlayerRigidbody.velocity.x, -5, PlayerRigidbody.velocity.z);
        }
    }

	private void GroundCheck(){

		StickToGroundHelper ();
	}

	/// <summary>
	/// Turns at up to 70 degrees per second from the raw horizontal axis, keeping x and z rotation
	/// unchanged.
	/// </summary>
	private void PlayerRotation(){
		this.transform.rotation = Quaternion.Euler(this.transform.rotation.eulerAngles.x ,
            this.transform.rotation.eulerAngles.y + 70f * Time.deltaTime * CrossPlatformInputManager.GetAxis("Horizontal"),
			this.transform.rotation.eulerAngles.z);
	}

	/// <summary>
	/// Without sprint the Walk blend is capped at 0.5, so input 0.9 plays the walk; sprint passes
	/// it through. Sneak sets the Sneak blend to ±0.5 or 0 by direction, swimming sets it to 1, and
	/// backing up while grabbing also uses 1.
	/// </summary>
	public void PlayAnimationWalk(float value){

        if(isGrabed && value <= 0){
            CharactorAnimator.SetFloat("Walk", value);
            CharactorAnimator.SetFloat("Sneak", 1);
            return;
        }

		if(_collisionSystem.isSprint){
			CharactorAnimator.SetFloat("Walk",value);
		}else if(!_collisionSystem.isSprint){
			if(value >0.5f){
				CharactorAnimator.SetFloat("Walk",0.5f);
			}else{
				CharactorAnimator.SetFloat("Walk",value);
			}
		}

		if (_collisionSystem.isSneak) {
			if (value > 0) {
				CharactorAnimator.SetFloat ("Sneak", 0.5f);
			} else if (value < 0) {
				CharactorAnimator.SetFloat ("Sneak", -0.5f);
			} else if (value == 0) {
				CharactorAnimator.SetFloat ("Sneak", 0f);
			}

		} else if (_collisionSystem.isSwim) {
			CharactorAnimator.SetFloat ("Sneak", 1f);
		} else {
			CharactorAnimator.SetFloat ("Sneak", 0f);

		}
        PlayWaterEffect(value);
	}
    /// <summary>
    /// Needs a child named WaterEffect; it shows while moving forward where canDrink is set and
    /// hides the run effect there.
    /// </summary>
    private void PlayWaterEffect(float value)
    {

        if (!this.gameObject.transform.FindChild("WaterEffect"))
        {
            return;
        }
        if (value > 0 && _collisionSystem.canDrink)
        {
            this.gameObject.transform.FindChild("WaterEffect").gameObject.SetActive(true);
            RunEffect.SetActive(false);
        }
        else
        {
            this.gameObject.transform.FindChild("WaterEffect").gameObject.SetActive(false);


        }
    }
    /// <summary>
    /// Damage lands only while isAttacking is set and the target's Charactor is alive; ResetAttack
    /// is queued whenever a target exists, even if no damage was dealt.
    /// </summary>
    public void Attack (float damageAmount){

        /*Create blood particles in space of target*/
        if (SingletonForScripts<QualitySetting>.Instance.Blood==true)
        {
            GameObject _bleeding = (GameObject)Instantiate(Resources.Load("Effects/Blood"), this.transform.FindChild("BloodPoint").position, Quaternion.identity);
            // The blood effect is parented to the current target so it moves with it.
            _bleeding.transform.parent = _collisionSystem.TargetObject.transform;

        }
		if (_collisionSystem.TargetObject) {
			if (isAttacking == true && _collisionSystem.TargetObject.GetComponent<Charactor>().IsDeath==false ) {
				_collisionSystem.TargetObject.GetComponent<Charactor>().gethit (damageAmount);
			}
            
			Invoke ("ResetAttack", 0.1f);
		}
	}

    /// <summary>
    /// Lowers health, updates the bar and hides the blood splash 0.5 s later; at zero or below the
    /// unit dies and drops its tag so tag searches no longer find it, then setOtherLeader picks a
    /// new leader.
    /// </summary>
    public void gethit(float amount){
		if (SingletonForScripts<QualitySetting>.Instance.Blood == true) {
			GameObject _bleeding = (GameObject)Instantiate (Resources.Load ("Effects/Blood"), this.transform.position, Quaternion.identity);
			_bleeding.transform.parent = this.gameObject.transform;
            SingletonForScripts<UIReferenceManager>.Instance.ShowButton("BloodSplash");
		}

        IsHit = true;

        // A hit ends any rest at once.
        ResetResting();

        setHealth(getHealth() - amount);
        
        PlayerHealth.setHealth(getHealth(),Health);

        Invoke("ResetHit", 0.5f);

        if (getHealth() <= 0f){
			IsDeath=true;
			SingletonForScripts<SoundManager>.Instance.playAnimalSound ("Roar");
			PlayAnimation("Death");
			this.gameObject.tag="Untagged";
            setOtherLeader();
        }
    }


	/*-----------Single Player Management-----------*/
    
	/* For Player Stamina Management*/

	public void DescreasePlayerStamina(){
        // Each tick subtracts 0.1 once more than delay seconds have passed since startTime; with
        // delay 0.5, two seconds of sprinting drains about 0.4.
        currentTime = Time.time - startTime;
        
        
        if(PlayerStats.getCurrentStamina()>0)
		PlayerStats.DescreaseInSpeedStamina(TimeChange(delay));
        
    }

	/// <summary>
	/// Recovers 0.2 per tick on the same clock, so recovery runs twice as fast as the drain.
	/// </summary>
	public void IncreasePlayerStamina(){
        currentTime = Time.time - startTime;

        PlayerStats.IncreaseInSpeedStamina(TimeChangeIncrease(delay));
    }


	/// <summary>
	/// Returns the step and restarts the clock when the interval has passed; otherwise returns 0 so
	/// the caller changes nothing.
	/// </summary>
	public	float TimeChange(float _delay){
		if (currentTime>_delay) {
			currentTime =0f;
			startTime = Time.time;
			return 0.1f;
		}
        return 0;
	}
	public	float TimeChangeIncrease(float _delay){
		if(currentTime > _delay) {
			currentTime =0f;
			startTime = Time.time;
			return 0.2f;
		}
		return 0f;
	}

    /*--------------Buttotn Action-------------*/

	private void SneakToggal(bool currentSneak){
		_collisionSystem.isSneak = !currentSneak;
	}

	private void SleepToggal(){
		isSleeping = !isSleeping;
	}

    //On button Pressed
	public void UIButtonPress(string source){
		if (source.Contains("Sneak")) {

			SneakToggal(_collisionSystem.isSneak);
		}
		// The animation starts now and the damage check follows 0.5 s later in PounceAttack.
		if (source.Contains("JumpAttack")) {
			SingletonForScripts<SoundManager>.Instance.playAnimalSound ("Attack");
			Invoke ("PounceAttack",0.5f);
			PlayAnimation("JumpAttack");
            
        }
		// Acts on the first Enemy within 3 units: spends a charge, puts three markers on its body,
		// points the camera at it, stops movement and hides the controls, then
		// SpecialPounceAttackForPowerAttack runs 0.2 s later.
		if (source.Contains("PowerAttack")) {
            
            GameObject hud = GameObject.FindWithTag("InGameHud");
            Collider [] col =Physics.OverlapSphere(this.transform.position,3f);
            foreach (Collider c in col) {
                if(c.gameObject.tag == "Enemy" ){

                    // The count does not go below zero, and when it is zero the game manager
                    // refreshes the special attack buttons.
                    if (UserPrefs.PowerAttack > 0)
                    {
                        UserPrefs.PowerAttack -- ;
                        UserPrefs.Save();
                    }

                    if(UserPrefs.PowerAttack==0)
                    {
                        UserPrefs.Save();
                        SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
                    }
                    
                    placePointonBody(hud, c.gameObject, "p1");

                    placePointonBody(hud, c.gameObject, "p2");

                    placePointonBody(hud, c.gameObject, "p3");

                    _Move.y = 0f;
                    Camera.main.GetComponent<SmoothFollow>().target = c.transform;
                    Camera.main.GetComponent<SmoothFollow> ().RotationY = 120f;
                    Camera.main.GetComponent<SmoothFollow> ().distance = 8f;
                    PlayerMovement(Vector2.zero);
                    _Move = Vector2.zero;
                    CrossPlatformInputManager.SetAxis("Horizontal",0);
                    CrossPlatformInputManager.SetAxis("Vertical",0);

                    SingletonForScripts<UIReferenceManager>.Instance.HideSpecificHud("Controlls");
                    Invoke ("SpecialPounceAttackForPowerAttack",0.2f);
					PlayAnimation("JumpAttack");
                    // Break limits the power attack to one enemy per press.
                    break;
                }
            }
        }
        // Turning it on puts a marker on the HUD for up to 10 Enemy objects within 100 units;
        // turning it off removes them.
        if(source.Contains("ElectricAttack"))
        {
            if (!activeElectricAttack)
            {
                activeElectricAttack = true;
            }
            else
            {
                activeElectricAttack = false;
            }
            

            if (activeElectricAttack)
           {
                SingletonForScripts<UIReferenceManager>.Instance.ChangeSpriteTo("ElectricAttack","electric-attack-p");
                 GameObject hud = GameObject.FindWithTag("InGameHud");
                 Collider[] col = Physics.OverlapSphere(this.transform.position, 100f);

                
                int markedCount = 0;
                 foreach (Collider c in col)
                 {
                     if (c.gameObject.tag == "Enemy" && markedCount < 10)
                     {
                         markedCount++;
                         GameObject ElectricTarget = (GameObject)Instantiate(Resources.Load("UIPrefabs/ElectricTarget"));
                         ElectricTarget.transform.parent = hud.transform;
                         ElectricTarget.transform.localScale = new Vector3(1f, 1f, 1f);
                         ElectricTarget.GetComponent<ElectricAttakMarkTarget>().Target = c.transform;
                     }
                 }
            }
           else
            {
                HideTargetButton();
            }
        }
		// Claims and saves the current den when one is set, then blocks input for 3 s with the
		// effect starting at 0.5 s.
		if(source.Contains("Pee")){
            if (_collisionSystem.DenObject)
            {
                _collisionSystem.DenObject.GetComponent<DenScript>().OwnDen = true;
                _collisionSystem.DenObject.GetComponent<DenScript>().saveRecord();
                _collisionSystem.DenObject.GetComponent<DenScript>().DisplayStats();

            }
            SingletonForScripts<SoundManager>.Instance.playAnimalSound ("Pee");
			SingletonForScripts<UIReferenceManager>.Instance.HideButton ("Pee");

			PlayAnimation ("Pee");
			Invoke ("Startpee", 0.5f);
			isPee = true;

			Invoke ("ResetPee", 3f);
		}

        /*For joining Clan*/
        if (source.Contains("JoinClan") && _collisionSystem.ClanObject)
        {   if(_collisionSystem.ClanObject.tag == "PlayerPartnerUnJoined")
            {

                JoinClanAgain();
               

            }
            else
            {
                SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("Lion");
                _collisionSystem.ClanObject.GetComponent<Charactor>().JoinClan();
                SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
            }
        }

        if(source.Contains("Roar"))
        {
            

            GetComponent<AudioSource>().clip = RoarSound;
            GetComponent<AudioSource>().Play();
            PlayAnimation("Roar");
            isPee = true;
            isRoar = true;
            Invoke("ResetRoar", 3f);

        }

        // Toggles holding the target eat object: grabbing ends sprint, hides the Sprint and Eat
        // buttons and drops speed to 2; letting go restores speed and shows Sprint.
        if (source.Contains("Grab"))
        {

            if(isGrabed==false)
            {
                SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sprint");
                SingletonForScripts<UIReferenceManager>.Instance.HideButton("Eat");
                
                ResetStamina();
                WalkSpeed = 2f;
                
                PlayAnimation("Eat");

                _collisionSystem.TargetEatObject.GetComponent<GrabObject>().JoinObject();
                
                isGrabed = true;
            }else if (isGrabed == true)
            {
                
                PlayAnimation("Eat");
                _collisionSystem.TargetEatObject.GetComponent<GrabObject>().UnJoinObject();
                isGrabed = false;
                SingletonForScripts<UIReferenceManager>.Instance.ShowButton("Sprint");
                WalkSpeed = StoreWalkSpeed;
            }

        }


        /*Mate animation and mate Event Call*/
        if (source.Contains ("Mate") && _collisionSystem.MateObject) {
			MateScene ();

			Invoke ("ResetMate", 3f);
            
		}
		/*Sleep animation and TimeTravel call*/
		if (source.Contains ("Sleep")) {
			SingletonForScripts<UIReferenceManager>.Instance.HideButton("Sleep");

			SingletonForScripts<UIReferenceManager>.Instance.HideHud ();

			PlayAnimation ("Sleep");
			
			isWakeUp = false;

			Invoke ("StartTimeTravel", 2f);
		}
		/*For Sprint Animation and Button Ui Change*/
		if (source.Contains ("Sprint")) {
			if (!_collisionSystem.isSprint && PlayerStats.getCurrentStamina ()>0f) 
			{
				if(!staminaRecord)
				{
					startTime = Time.time;
					staminaRecord =true;
                }
                widenView = true;

				WalkSpeed = SprintSpeed;

                SingletonForScripts<UIReferenceManager>.Instance.ChangeSpriteTo("Sprint", "sprint-p");
			} 
			if (_collisionSystem.isSprint) {
				staminaRecord = false;
				startTime = Time.time;
                WalkSpeed = StoreWalkSpeed;

                widenView = false;
                SingletonForScripts<UIReferenceManager>.Instance.ChangeSpriteTo("Sprint", "sprint-up");
			}
			_collisionSystem.isSprint = !_collisionSystem.isSprint;
		}
	}

    /// <summary>
    /// Destroys every Target-tagged marker, resets the ElectricAttack sprite and clears
    /// activeElectricAttack.
    /// </summary>
    private void HideTargetButton()
    {
         if(GameObject.FindGameObjectsWithTag("Target").Length > 0 )
         {

            foreach(GameObject targetButton in GameObject.FindGameObjectsWithTag("Target"))
            {
                Destroy(targetButton.gameObject);
            }
         }


        SingletonForScripts<UIReferenceManager>.Instance.ChangeSpriteTo("ElectricAttack", "electric-attack-up");
        activeElectricAttack = false;
    }

	/// <summary>
	/// Spends a charge, freezes the chosen target by turning off its AI, Charactor and agent and
	/// marking it dead, then sends this unit's agent at speed 100 toward the target's position.
	/// FixedUpdate takes over from here.
	/// </summary>
	public void ElectricAttackOnSelectedTarget(Transform target){
        // The obstacle is turned off while the agent drives; disableNavMesh turns it back on.
        GetComponent<NavMeshObstacle>().enabled = false;

        if (UserPrefs.ElectricAttack > 0)
        {
            
            UserPrefs.ElectricAttack--;
            UserPrefs.Save();
            Debug.Log(UserPrefs.ElectricAttack);
        }

        if (UserPrefs.ElectricAttack == 0)
        {
            UserPrefs.Save();
            SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();
        }




        LockedObject = target.gameObject;

        // The target point and StartDistance are fixed here. FixedUpdate chooses its trigger range
        // from StartDistance.
        Vector3 targetPosition = target.position;
        
        StartDistance = Vector3.Distance(this.transform.position, targetPosition);
        Time.timeScale = 1f;
        GetComponent<NavMeshAgent>().enabled = true;
        SingletonForScripts<UIReferenceManager>.Instance.HideSpecificHud("Controlls");
        isElectricAttack = true;
        measureDistance = true;
        if (LockedObject.GetComponent<Controller>())
        {
            LockedObject.GetComponent<Controller>().EnemeyAI.enabled = false;
        }
        else
        {
            LockedObject.GetComponent<BehaviorTree>().enabled = false;
        }
        LockedObject.GetComponent<Charactor>().IsDeath = true;
        LockedObject.GetComponent<Charactor>().enabled = false;
        LockedObject.GetComponent<NavMeshAgent>().enabled = false;

        GetComponent<NavMeshAgent>().SetDestination(targetPosition);
        GetComponent<NavMeshAgent>().speed =100f;
        GetComponent<NavMeshAgent>().acceleration = 12f;

        CharactorAnimator.SetFloat("Walk", 1);
        CharactorAnimator.SetFloat("Sneak", 0);
        widenView = true;
        smoothTransition();
        HideTargetButton();
    }
    /// <summary>
    /// Uses four times the dexterity bonus of a normal attack: dexterity 6 adds 8 here against 2 in
    /// AttackButtonPress.
    /// </summary>
    private void PounceAttack(){
        CreateSphareColliderOnAttack();
		if (_collisionSystem.TargetObject) {
			isAttacking =true;
			Attack(Constants.PlayerMakeDamage+((UserPrefs.dexterity-4)*4));

			setEnemyToPartner();
		}

	}

	/// <summary>
	/// Invoke delays use scaled time, so at time scale 0.01 the 0.05 s delay lasts about 5 real
	/// seconds of slow motion.
	/// </summary>
	private void SpecialPounceAttackForPowerAttack(){
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("PowerUps:PowanceAttack");
        Time.timeScale = 0.01f;
		isAttacking =true;

		Invoke ("ResetPounceAttack",0.05f);
    }

	/// <summary>
	/// Ends the power attack: shows a random claw splash for 2 s, returns the camera to the unit,
	/// moves the unit onto the target and restores time scale and controls.
	/// </summary>
	private void ResetPounceAttack(){
		
		SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack2");
		
        SingletonForScripts<UIReferenceManager>.Instance.ShowHud ();
        // Integer Random.Range excludes its upper bound, so this gives 1, 2 or 3.
        ClawNumber = UnityEngine.Random.Range(1, 4);
        SingletonForScripts<UIReferenceManager>.Instance.ShowButton("ClawSplash" + ClawNumber);
        Invoke("DisableClaw", 2f);
		/*------Return Back To Normal--------*/
        Camera.main.GetComponent<SmoothFollow>().target = this.gameObject.transform.FindChild("FollowTarget").transform;
        Camera.main.GetComponent<SmoothFollow>().distance = 6f;
		Camera.main.GetComponent<SmoothFollow> ().RotationY = 0f;

		this.transform.position = LockedObject.transform.position;
		LockedObject = null;
		Time.timeScale =1f;

	    isAttacking =false;
		HideTargetButton();
        SingletonForScripts<UIReferenceManager>.Instance.ShowSpecificHud("Controlls");
		SingletonForScripts<QuestManager>.Instance.TaskQuestCheck ("PowerAttack");
        PlayerMovement(Vector2.zero);
    }

	private void ElectricJumpEffect(){
        SingletonForScripts<GAManager>.Instance.LogDesignEvent("PowerUps:ElectricAttack");
        Camera.main.GetComponent<SmoothFollow>().RotationY = 120f;
        PlayAnimation("JumpAttack");
        // The slow-motion pounce starts 0.3 s after the jump animation.
        Invoke("SpecialPounceAttack", 0.3f);

        SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack2");
    }

    private void SpecialPounceAttack()
    {
        // At time scale 0.01 the 0.03 s Invoke lasts about 3 real seconds.
        Time.timeScale = 0.01f;
        isAttacking = true;

        Invoke("ResetSpecialAttack", 0.03f);
    }


    /// <summary>
    /// Finishes the electric attack: re-enables the target's Charactor so QuickDeath can run, faces
    /// it, restores time and animation, stops the agent and hands back to the obstacle one second
    /// later.
    /// </summary>
    private void ResetSpecialAttack()
    {
        widenView = false;
        smoothTransition();
        SingletonForScripts<UIReferenceManager>.Instance.ShowSpecificHud("Controlls");
        ClawNumber = UnityEngine.Random.Range(1, 4);
        SingletonForScripts<UIReferenceManager>.Instance.ShowButton("ClawSplash" + ClawNumber);
        Invoke("DisableClaw", 2f);

        LockedObject.GetComponent<Charactor>().enabled =true;
        LockedObject.GetComponent<Charactor>().IsDeath = true;
        LockedObject.GetComponent<Charactor>().QuickDeath();
        this.gameObject.transform.LookAt(LockedObject.transform);
        Camera.main.GetComponent<SmoothFollow>().RotationY = 0f;

        Time.timeScale = 1f;
        isAttacking = false;
        CharactorAnimator.SetFloat("Walk", 0);
        CharactorAnimator.SetFloat("Sneak", 0);

        PlayAnimation("PounceAttack");

        GetComponent<NavMeshAgent>().Stop();
        Invoke("disableNavMesh",1f);
        SingletonForScripts<QuestManager>.Instance.TaskQuestCheck("ElectricAttack");
        HideTargetButton();
        LockedObject = null;
    }

    /// <summary>
    /// Sets the agent back to speed 3.5 and acceleration 8, turns it off and the obstacle on, and
    /// ends the electric state.
    /// </summary>
    private void disableNavMesh()
    {
        GetComponent<NavMeshAgent>().Stop();
        GetComponent<NavMeshAgent>().speed = 3.5f;
        GetComponent<NavMeshAgent>().acceleration = 8f;
        GetComponent<NavMeshAgent>().enabled = false;
        GetComponent<NavMeshObstacle>().enabled = true;
        isElectricAttack = false;
}

    private void DisableClaw()
    {
        SingletonForScripts<UIReferenceManager>.Instance.HideButton("ClawSplash" + ClawNumber);
    }

    /// <summary>
    /// Ends any rest, plays one of two attack sounds, then picks a target within 2 units; damage is
    /// dealt only if one is found. The animation set depends on having a target and on forward
    /// input above 0.8.
    /// </summary>
    public void AttackButtonPress() {
        ResetResting();

        CharactorAnimator.SetFloat("Walk", 0.1f);
        if (!isResting)
        {


            switch (UnityEngine.Random.Range(0, 2))
            {
                case 0:
                    SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack");
                    break;
                case 1:
                    SingletonForScripts<SoundManager>.Instance.playAnimalSound("Attack2");
                    break;
            }

        }
        CreateSphareColliderOnAttack();
		if (_collisionSystem.TargetObject) {

			isAttacking =true;
			Attack(Constants.PlayerMakeDamage+(UserPrefs.dexterity-4));

			setEnemyToPartner();
			if (_Move.y > 0.8f) {
				switch (UnityEngine.Random.Range (0, 2)) {
				case 0:
					PlayAnimation ("Attack");

					break;
				case 1:
					PlayAnimation ("Attack Left");
					break;
				}
			} else {
				switch (UnityEngine.Random.Range (0, 3)) {
				case 0:
					PlayAnimation ("AttackRightStill");

					break;
				case 1:
					PlayAnimation ("AttackLeftStill");
					break;

				case 2:
					PlayAnimation ("PounceAttack");
					break;
				}
			}

		}
        /*If there is no object in range to attack play a random attack animation */
        else  if (_Move.y > 0.8f)
        {
         
				switch (UnityEngine.Random.Range (0, 3)) {
				case 0:
					PlayAnimation ("Attack");

					break;
				case 1:
					PlayAnimation ("Attack Left");
					break;
				case 2:
					PlayAnimation ("JumpAttack");
					break;
				
			}
			
			
		} else {
				switch (UnityEngine.Random.Range (0, 3)) {
				case 0:
					PlayAnimation ("AttackRightStill");

					break;
				case 1:
					PlayAnimation ("AttackLeftStill");
					break;
				case 2:
					PlayAnimation ("PounceAttack");
					break;
				}
			}
			// Every attack also narrows the view and sets RunSpeed to the stored walking speed.
			RunSpeed = StoreWalkSpeed;
		    widenView = false;
    }

	/// <summary>
	/// Clears the target and then keeps the last Enemy collider OverlapSphere returns within 2
	/// units, so with several enemies the order of the returned array decides which one is hit.
	/// </summary>
	private void CreateSphareColliderOnAttack(){
		_collisionSystem.TargetObject =null;
		Collider [] col =Physics.OverlapSphere(this.transform.position,2f);
		foreach (Collider c in col) {
			if(c.gameObject.tag =="Enemy" ){
				_collisionSystem.canAttack =true;
				_collisionSystem.TargetObject =c.gameObject;
			}
		}
	}

	/// <summary>
	/// Gives every partner's tree the current target so partners join the fight.
	/// </summary>
	private void setEnemyToPartner(){
		if (_collisionSystem.TargetObject != null && GameObject.FindWithTag ("PlayerPartner")) {
			GameObject [] partners =GameObject.FindGameObjectsWithTag ("PlayerPartner");

			foreach (GameObject partner in partners) {

				partner.GetComponent<Controller> ().PartnerAI.SetVariableValue ("EnemyTarget", _collisionSystem.TargetObject);
			}
		}
	}

	public void ResetEnemyToPartner(){
		if (GameObject.FindWithTag ("PlayerPartner")) {
			GameObject [] partners =GameObject.FindGameObjectsWithTag ("PlayerPartner");
			foreach (GameObject partner in partners) {
				partner.GetComponent<Controller> ().PartnerAI.SetVariableValue ("EnemyTarget", null);
			}
		}
	}

    /// <summary>
    /// Player mode turns off the agent and AI, takes the Player tag, turns on physics and the
    /// obstacle and stops movement. Partner mode does the reverse with a kinematic body, re-points
    /// all AI at the new player, wakes the unit and ends its rest.
    /// </summary>
    public void setPartnerOrPlayer(bool setPlayer)
    {
        if (setPlayer)
        {
            Camera.main.GetComponent< SmoothFollow> ().target = this.gameObject.transform.FindChild("FollowTarget").transform;
            GetComponent<NavMeshAgent>().enabled = false;
            PartnerAI.enabled = false;
            GetComponent<PlayerStatsSystem>().isActivePlayer = true;
            m_Capsule =GetComponents<CapsuleCollider>()[0];
            m_Capsule.enabled =true;
            this.gameObject.tag ="Player";
            PlayerMovement(Vector2.zero);
            GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<NavMeshObstacle> ().enabled = true;
			isActive = true;
        }
        else if (!setPlayer)
        {
			GetComponent<NavMeshObstacle> ().enabled = false;
			GetComponent<NavMeshAgent> ().enabled = true;
            PartnerAI.enabled = true;
            this.gameObject.tag ="PlayerPartner";
            isActive = false;
            GetComponent<PlayerStatsSystem>().isActivePlayer = false;
            GetComponent<Rigidbody>().isKinematic = true;

            StartCallWhenPlayerChange();

            if (isSleeping)
            {
                isSleeping = false;
                Invoke("ResetWakeup", 2f);
                PlayAnimation("Wakeup");

            }

            CancelInvoke("GoToRestMode");
            Invoke("ResetResting", 0.1f);

        }

    }

	/// <summary>
	/// A sleeping partner stops its agent and AI; waking turns both back on.
	/// </summary>
	public void SleepPlayerPartner(bool sleep){
		if (sleep) {
            GetComponent<NavMeshAgent> ().enabled = false;
			PartnerAI.enabled = false;
			PlayAnimation ("Sleep");
		} else if (!sleep) {
            GetComponent<NavMeshAgent> ().enabled = true;
			PartnerAI.enabled = true;
			PlayAnimation ("Wakeup");
		}
	}

    /// <summary>
    /// If a partner exists it becomes the player and this unit revives after 15 s; otherwise a
    /// revive popup opens after 4 s.
    /// </summary>
    public void setOtherLeader()
    {
        if (IsDeath)
        {
            if (GameObject.FindGameObjectWithTag("PlayerPartner"))
            {
                GameObject.FindGameObjectWithTag("PlayerPartner").GetComponent<Controller>().setPartnerOrPlayer(true);
                StartCoroutine(SetPlayerAlive());
            }
            else
            {
                Invoke("ReviveDelay", 4f);
            }
        }
    }

    private void ReviveDelay()
    {
        // The popup is made only when none tagged PopUp already exists.
        if (!GameObject.FindWithTag("PopUp"))
        {
            Instantiate(Resources.Load("UI/Revive"));
        }
    }
    /// <summary>
    /// Revives in place with full health and hunger without changing who leads.
    /// </summary>
    public void AliveAfterWatchVideo()
    {
        Debug.Log("Got Alive");
        IsDeath = false;
      
        setHealth(Health);
        
        PlayerHealth.setHealth(getHealth(), Health);

        PlayerStats.CurrentHunger = PlayerStats.MaxHunger;
        
        PlayAnimation("Wakeup");
    }
    /// <summary>
    /// Revives after 15 s with full health and hunger, then turns this unit back into a partner.
    /// </summary>
    IEnumerator SetPlayerAlive()
    {
        yield return new WaitForSeconds(15f);
        PlayAnimation("Wakeup");
        IsDeath = false;
        setHealth(Health);
        
        PlayerHealth.setHealth(getHealth(),Health);

        PlayerStats.CurrentHunger = PlayerStats.MaxHunger;
        setPartnerOrPlayer(false);
    }

    /// <summary>
    /// Holding Drink where canDrink is set fills the Drink button; releasing it clears the fill and
    /// stops. At the default 0.02 s fixed step each step adds 0.03, so 2 units take about 67 steps,
    /// roughly 1.3 s.
    /// </summary>
    private void DrinkingProgress(){

        if (CrossPlatformInputManager.GetButtonDown("Drink")
            && _collisionSystem.canDrink && drinking == false)
        {
            drinking = true;
            CancelInvoke("GoToRestMode");
            Invoke("ResetResting", 0.1f);
            PlayAnimation("Eat");

            CurrentEatUnits = 0f;
            maxEatUnits = 2f;

            eatStartTime = Time.time;

            SingletonForScripts<SoundManager>.Instance.playAnimalSound("Drink");
        }
        if (CrossPlatformInputManager.GetButtonUp("Drink"))
        {
            CurrentEatUnits = 0f;
            SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Drink").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount=0f ;
            drinking = false;
        }
        if (drinking == true)
        {
            
            eatCurrentTime = Time.time - startTime;
            IncreaseInDrinkProgress(EatTimeChange(0.01f));

        }
    }

    /// <summary>
    /// Keeps the button fill at CurrentEatUnits/maxEatUnits; when full it clamps, clears the fill
    /// and runs ResetDrinking once.
    /// </summary>
    private void IncreaseInDrinkProgress(float value)
    {
        if (CurrentEatUnits < maxEatUnits)
        {
            CurrentEatUnits = CurrentEatUnits + value;
            SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Drink").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = CurrentEatUnits / maxEatUnits;
            if (CurrentEatUnits >= maxEatUnits)
            {
                CurrentEatUnits = maxEatUnits;
                drinking = false;
                SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Drink").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = 0f;

                ResetDrinking();

            }
        }

    }
    /*--------Player Languar Functions ------------*/
    private void EatingProgress(){

		// Eating starts only with canEat set and a target eat object present, and not while
		// already eating.
		if (CrossPlatformInputManager.GetButtonDown("Eat") && _collisionSystem.canEat && _collisionSystem.TargetEatObject && eating==false) {
			eating = true;
            CancelInvoke("GoToRestMode");
            Invoke("ResetResting", 0.1f);
            PlayAnimation("Eat");

			SingletonForScripts<SoundManager>.Instance.playAnimalSound("Eat1");
			CurrentEatUnits = 0f;
			maxEatUnits = 2f;

			eatStartTime = Time.time;
		}
		if (CrossPlatformInputManager.GetButtonUp("Eat")) {
			CurrentEatUnits = 0f;
			SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount=0f ;
			eating = false;
		}
		if (eating == true) {

			eatCurrentTime = Time.time - startTime;
			IncreaseInEatProgress (EatTimeChange(0.01f));

		}
	}

	/// <summary>
	/// When full it consumes the target, adds 9 hunger and 25 XP, and clears the fill.
	/// </summary>
	private void IncreaseInEatProgress(float value){
		if(CurrentEatUnits < maxEatUnits){
			CurrentEatUnits = CurrentEatUnits + value;
			SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = CurrentEatUnits/maxEatUnits;
			if (CurrentEatUnits >= maxEatUnits) {
                CurrentEatUnits = maxEatUnits;
                eating = false;
                _collisionSystem.TargetEatObject.GetComponent<Charactor> ().EatObject ();
					SingletonForScripts<UIReferenceManager>.Instance.GetButtonReferance("Eat").transform.FindChild("FillAmount").GetComponent<Image>().fillAmount = 0f ;
                    PlayerStats.IncreaseInHunger(9f);
                    levelManager.IncreaseInXp(25f);
                ResetEating();

			}
		}

	}

	/// <summary>
	/// Returns 0.03 and restarts the clock when more than _delay seconds have passed since
	/// startTime, which is the same field the stamina ticks use.
	/// </summary>
	public	float EatTimeChange(float _delay){
        if (eatCurrentTime > _delay) {
			eatCurrentTime =0f;
			startTime = Time.time;
			return 0.03f;
		}
        return 0;
    }

    /*--------Player Mate Function ------------*/
    private void MateScene()
    {
        if (this.gameObject.transform.FindChild("MatePosition")) {
			SingletonForScripts<GAManager>.Instance.LogDesignEvent("GamePlay:Mate");

			_collisionSystem.MateObject.GetComponent<Controller> ().PartnerAI.enabled = false;
			_collisionSystem.MateObject.GetComponent<Animator>().SetTrigger("Mate");

			_collisionSystem.MateObject.GetComponent<CapsuleCollider> ().enabled =false;
			_collisionSystem.MateObject.GetComponent<Rigidbody> ().isKinematic =true;

			_collisionSystem.MateObject.transform.position = this.gameObject.transform.FindChild ("MatePosition").transform.position;
			_collisionSystem.MateObject.transform.eulerAngles = this.gameObject.transform.FindChild ("MatePosition").transform.eulerAngles;
			PlayAnimation ("Mate");
			SingletonForScripts<UIReferenceManager>.Instance.HideHud ();
			Camera.main.GetComponent<SmoothFollow> ().RotationY = 120;
            Camera.main.GetComponent<SmoothFollow>().distance = 5.5f;
            MateEffect.SetActive (true);
			isMate = true;
			if (UserPrefs.hasCub == false) {
				Instantiate (Resources.Load ("FOXNPC/Cub"), this.transform.position, Quaternion.identity);
				UserPrefs.hasCub = true;
				UserPrefs.Save ();
			}
			SingletonForScripts<QuestManager>.Instance.TaskQuestCheck ("Mate");
		}
    }

	public GameObject GetRandomPoint(){
		// Integer Random.Range(0, 3) gives 0 to 2, choosing one of the children PointA, PointB or
		// PointC.
		switch(Random.Range (0, 3)){
		case 0:
			return this.transform.FindChild ("PointA").gameObject;
		case 1:
			return this.transform.FindChild ("PointB").gameObject;
		case 2:
			return this.transform.FindChild ("PointC").gameObject;
		default:
			return null;
		
		}
	}

    /// <summary>
    /// Adds one HUD marker at the named body placement and records the enemy in LockedObject, which
    /// ResetPounceAttack later uses.
    /// </summary>
    private void placePointonBody(GameObject hud, GameObject enemy,string value)
    {
        GameObject Pointer = (GameObject)Instantiate(Resources.Load("UIPrefabs/PowerAttackTarget"));
        Pointer.transform.parent = hud.transform;
        Pointer.transform.localScale = new Vector3(1f, 1f, 1f);
        Pointer.GetComponent<PowerAttackTarget>().inSidePlacement = value;
        Pointer.GetComponent<PowerAttackTarget>().Target = enemy.gameObject;
        LockedObject = enemy.gameObject;
    }

    /// <summary>
    /// Gives the unit a random lion name, clears IsEnemy and runs its Start so it caches its
    /// components, then tags it PlayerPartner, enables and initialises its stats, and saves it.
    /// </summary>
    public void JoinClanAgain()
    {
        string NameOn = Constants.Lion_Names[Random.Range(0, Constants.Lion_Names.Length)];
        _collisionSystem.ClanObject.GetComponent<Controller>().Name =NameOn;
        _collisionSystem.ClanObject.GetComponent<Controller>().name = NameOn;
        _collisionSystem.ClanObject.GetComponent<Controller>().IsEnemy = false;

        _collisionSystem.ClanObject.GetComponent<Controller>().Start();

        _collisionSystem.ClanObject.GetComponent<BehaviorTree>().enabled = true;

        _collisionSystem.ClanObject.GetComponent<Controller>().PlayAnimation("Rest");

        _collisionSystem.ClanObject.gameObject.tag = "PlayerPartner";

        _collisionSystem.ClanObject.GetComponent<PlayerStatsSystem>().enabled = true;
        _collisionSystem.ClanObject.GetComponent<PlayerStatsSystem>().Awake();

        // A new save key is made from the unit's own name before saving, so the joined unit is saved as a new record.
        _collisionSystem.ClanObject.GetComponent<Controller>().DataKey = _collisionSystem.ClanObject.name + System.DateTime.Now.Ticks; /*For Saving*/
        
        _collisionSystem.ClanObject.GetComponent<Controller>().SaveData(); /*For Saving*/

        
        SingletonForScripts<UIReferenceManager>.Instance.HideButton("JoinClan");
    }
}
