/*
 * Persists across scenes as a singleton that handles game-state changes, scene loading, saving,
 * speeding up the in-game clock, and in-app purchases. Awake keeps the object alive, enters
 * MAINMENU, loads saved progress through UserPrefs and requests an ad. Scene changes go through
 * LoadLevel or OnHomeButtonPress, which show a loading screen and run LoadNextLevel; going back to
 * the menu first saves the Controller data of the player and partners, then UserPrefs. The clock
 * methods share StartTime, currentTime, increaseBy and UpdateGameTime. Start_TimeTravel must run
 * before Update_IncreaseTime, which LevelManager calls every frame, can do anything.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Prime31;

public class GameManager : SingletonForScripts<GameManager>
{
    public enum GameState { INTRO, MAINMENU, GamePlay };
    public enum SoundState { HUMANKILLSOUND, BUTTONCLICKSOUND };

    public delegate void StateHandler(GameState state);
    GameState previousGameState;
    GameState currentGameState;
    SoundState currentSoundState;
    public event StateHandler OnStateChange; 
    
    public bool isCameraFree = false;
    /// <summary>
    /// Holds pending reward gems. saveData adds them to UserPrefs.Gems and then zeroes the field,
    /// so a second saveData call cannot grant them twice.
    /// </summary>
    public int DailyRewardGem = 0;
    private int RateUsCount ;

    bool gameLaunch = true;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        previousGameState = GameState.INTRO;

        currentGameState = GameState.MAINMENU;

        // SetGameState reaches ChangeState, which calls SoundManager.Instance, so the sound
        // manager must be available during this Awake.
        SetGameState(currentGameState);

        // FirstTimeGameRun is only read by Load itself, so the saved progress is loaded at boot.
        UserPrefs.Load();

        AdsManager.Instance.RequestAd();
    }

    public void saveData()
    {
        if (DailyRewardGem > 0)
        {
            UserPrefs.Gems = UserPrefs.Gems + DailyRewardGem;
            DailyRewardGem = 0;
        }

        // Runs whether or not a reward was pending.
        UserPrefs.Save();
    }

    public void LoadDataAfterUserPrefLoad()
    {
        // Each DenArea-tagged object needs a DenScript; otherwise GetComponent yields null and the
        // call throws.
        GameObject[] Dens = GameObject.FindGameObjectsWithTag("DenArea");
        foreach (GameObject Den in Dens)
        {
            Den.GetComponent<DenScript>().Call_At_Start();
        }
    }

    public GameState GetCurrentGameState()
    {
        return currentGameState;
    }

    public GameState GetPreviousGameState()
    {
        return previousGameState;
    }

    public SoundState GetSoundState() {
        return currentSoundState;
    }

    public void SetGameState(GameState state)
    {
        // Saving the outgoing state first makes GetPreviousGameState report the state before the
        // latest call. Setting the same state twice leaves previous equal to current.
        previousGameState = currentGameState;
        currentGameState = state;
        ChangeState(currentGameState);
    }

    void SetSoundState(SoundState state) {
        currentSoundState = state;
    }

    public void ChangeState(GameState state)
    {
        // INTRO does nothing here. MAINMENU and GamePlay both refresh sound effects the same way.
        switch (state)
        {
            case GameState.INTRO:
                break;
            case GameState.MAINMENU:
                SoundManager.Instance.GetAllOtherSoundEffect();
                break;
            case GameState.GamePlay:
                SoundManager.Instance.GetAllOtherSoundEffect();
                break;
        }
    }

    public void ReStartLevel() {

        SaveAllData();
        Time.timeScale = 1;

        LoadLevel(1);
    }
    public void SaveAllData()
    {
        // Saving happens only when a Player-tagged object exists, so partners are skipped when
        // there is no player. Each Player or PlayerPartner object must carry a Controller.
        if (GameObject.FindWithTag("Player"))
        {
            GameObject.FindWithTag("Player").GetComponent<Controller>().SaveData();
            GameObject[] Partners = GameObject.FindGameObjectsWithTag("PlayerPartner");
            foreach (GameObject Partner in Partners)
            {
                Partner.GetComponent<Controller>().SaveData();
            }
        }
    }
    // A level-up gives the player and its partners the new level's rates, as their own start does
    public void SetCurrentPlayerSetUp() { 
        foreach (Controller Member in FindObjectsOfType<Controller>())
        {
            if (Member.CompareTag("Player") || Member.CompareTag("PlayerPartner"))
            {
                Member.GetComponent<PlayerStatsSystem>().Start_Hunger();
                Member.GetComponent<PlayerStatsSystem>().Start_Thirst();
                Member.GetComponent<PlayerStatsSystem>().PlayerStatsHandler.Start_Health();
                // StaminaDescreaseLevel has 20 entries, so CurrentLevel must stay within 0..19.
                // LevelManager's level-up loop keeps it there.
                Member.delay = Constants.StaminaDescreaseLevel[UserPrefs.CurrentLevel];
            }
        }
    }
    public void UpdateTime(float value) { 
        // Looks up the weather system by tag on every call and adds value to its startTime.
        GameObject.FindWithTag("UniStorm").GetComponent<UniStormMobileWeatherSystem_C>().startTime += value;
    }
    float StartTime;
    float delay;
    float currentTime;
    bool canIncrease;
    float increaseBy;
    float CurrentGameTime;
    float UpdateGameTime;
    public void Start_TimeTravel(){
        CurrentGameTime = GameObject.FindWithTag("UniStorm").GetComponent<UniStormMobileWeatherSystem_C>().realStartTime;
        delay = 0.09f;
        StartTime = Time.time;
        canIncrease = true;
        // Example: realStartTime 20 gives (24 − 20) + 8 = 12. increaseBy counts clock steps toward
        // this limit.
        UpdateGameTime = (24 - CurrentGameTime) + (8 );
    }
    public void Update_IncreaseTime() {
        if (canIncrease)
        {
            // The limit is checked before this frame's step. One step per frame adds 0.01 to
            // startTime, so with a limit of 12 stepping stops once increaseBy reaches 13.
            if (increaseBy > UpdateGameTime)
            {
                canIncrease = false;
                increaseBy = 0;
            }

            currentTime = Time.time - StartTime;

            UpdateTime(TimeRecord());
        }
    }

    public float TimeRecord(){

        // Takes at most one step per call, and only after more than delay (0.09 s) has passed
        // since the last step. A frame that comes sooner returns 0 and adds nothing.
        if (currentTime > delay)
        {
            currentTime = 0;
            StartTime = Time.time;
            increaseBy++;
            
            return 0.01f;
        }

        return 0f;
    }

    public void ResetGamePlay()
    {
        UIReferenceManager.Instance.HideHud();
        // Invoke finds the method by name, so this string must match ReStartLevel. The restart
        // comes 5 seconds after the HUD is hidden.
        Invoke("ReStartLevel", 5);
    }

    public void SpecialAttackButtons()
    {
        // Each special-attack button is unlocked only while its stored count is above zero and
        // locked otherwise.
        if (UserPrefs.ElectricAttack > 0)
        { UIReferenceManager.Instance.UnLockButton(Constants.ElectricAttackButton); }
        else
        { UIReferenceManager.Instance.LockButton(Constants.ElectricAttackButton); }

        if (UserPrefs.PowerAttack > 0)
        { UIReferenceManager.Instance.UnLockButton(Constants.PowerAttackButton); }
        else
        { UIReferenceManager.Instance.LockButton(Constants.PowerAttackButton); }
    }



//  Homebtn

	public void OnHomeButtonPress (int level) {
		// Unlike LoadLevel, this always creates a new loading screen without checking for an
		// existing LoadingUi-tagged one.
		Instantiate(Resources.Load(Constants.LoadingUi));
        this.StartCoroutine(LoadNextLevel(level));       
    }

	public void LoadLevel(int level) {

		SingletonForScripts<GAManager>.Instance.LogDesignEvent ("GamePlay:Loading");

		if (!(GameObject.FindWithTag("LoadingUi")))
		{ Instantiate(Resources.Load(Constants.LoadingUi)); }
		this.StartCoroutine(LoadNextLevel(level));     
	}

    private IEnumerator LoadNextLevel(int level)
    {
        // Level 0 saves the controllers and UserPrefs before going to the menu. Level 1 loads
        // GamePlay without saving here, which is why ReStartLevel saves first. Any other value
        // loads no scene.
        switch (level) {
		case 0:
			Time.timeScale = 1;
			SaveAllData ();
			saveData ();
			SoundManager.Instance.PlayMenuBGSound ();
			GameManager.Instance.SetGameState (GameState.MAINMENU);

			Application.LoadLevelAsync (Constants.MainMenu);
			break;
		case 1:
			Time.timeScale = 1;
			SoundManager.Instance.PlayMenuBGSound ();
			Application.LoadLevelAsync (Constants.GamePlay);
			break;
        };
        
        // LoadLevelAsync only starts the load; the coroutine ends after one frame without waiting
        // for it to finish.
        yield return null;
    }

	public void PurchaseCompleted (string package , bool result , string purchaseData , string signature) {
		int addGems = 0;
		// A failed purchase changes nothing: no gems, no save, no popup.
		if (result == true)
		{
			// Revenue goes to analytics as the integer from GetPackagePrice. Example: PACKAGE_2
			// reports 199.
			SingletonForScripts<GAManager> .Instance.LogBusinessEvent (GetPackagePrice(package)  , Constants.Inapp_Currency , package , purchaseData , signature);

			SingletonForScripts<GAManager>.Instance.LogDesignEvent ("Store:IAP:Success");
			
			// Consuming the product lets the same package be bought again.
			GoogleIAB.consumeProduct(package);
			
			if (package == Constants.PACKAGE_1)
			{
				UserPrefs.Gems = UserPrefs.Gems + Constants.PACKAGE_1_GEMS_AMOUNT;
				addGems = Constants.PACKAGE_1_GEMS_AMOUNT;
			}
			else if (package == Constants.PACKAGE_2)
			{
				UserPrefs.Gems = UserPrefs.Gems + Constants.PACKAGE_2_GEMS_AMOUNT;
				addGems = Constants.PACKAGE_2_GEMS_AMOUNT;
			}
			else if (package == Constants.PACKAGE_3)
			{
				UserPrefs.Gems = UserPrefs.Gems + Constants.PACKAGE_3_GEMS_AMOUNT;
				addGems = Constants.PACKAGE_3_GEMS_AMOUNT;
			}
			else if (package == Constants.PACKAGE_4)
			{
				UserPrefs.Gems = UserPrefs.Gems + Constants.PACKAGE_4_GEMS_AMOUNT;
				addGems = Constants.PACKAGE_4_GEMS_AMOUNT;
			}
			
			// Saves right away so the credited gems are stored before the popup appears.
			UserPrefs.Save();

			GameObject Go = (GameObject)Instantiate(Resources.Load(Constants.InAppPurchaseSuccessfull));
			Go.GetComponent<PopUp>().InappPurchaseText(addGems);
		}     
    }

	private int GetPackagePrice (string package) {

		int CurrencyValue = 0;
		
		if (package == Constants.PACKAGE_1)
		{ CurrencyValue = 99; }
		else if (package == Constants.PACKAGE_2)
		{ CurrencyValue = 199; }
		else if (package == Constants.PACKAGE_3)
		{ CurrencyValue = 399; }
		else if (package == Constants.PACKAGE_4)
		{ CurrencyValue = 499; }

		// Returns 0 for an ID that matches none of the four packages.
		return CurrencyValue;
	}
}
