/*
 * Collects the game's shared configuration in one MonoBehaviour: store product IDs with their gem
 * amounts, Resources paths and UI names used as lookup keys, per-level balance tables, and text
 * shown to the player. The const members are fixed at compile time. The static fields are mutable
 * process-wide state that any script can read or overwrite, and they are not reset when a scene
 * loads. The per-level arrays are indexed by UserPrefs.CurrentLevel, as GameManager and
 * LevelManager do, so their lengths bound the level index the game can use.
 */
using UnityEngine;
using System.Collections;


public class Constants : MonoBehaviour
{

    public const string INAPP_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    /// <summary>
    /// GameManager.PurchaseCompleted matches a purchased ID against these with string equality. An
    /// ID that matches none is still consumed and saved but credits zero gems.
    /// </summary>
    public const string PACKAGE_1 = "com.brilaro.angry.fox.simulator.15gems";
	public const string PACKAGE_2 = "com.brilaro.angry.fox.simulator.35gems";
	public const string PACKAGE_3 = "com.brilaro.angry.fox.simulator.80gems";
	public const string PACKAGE_4 = "com.brilaro.angry.fox.simulator.110gems";

 	/// <summary>
 	/// Paired by number with PACKAGE_1..4 in PurchaseCompleted. The prices reported to analytics
 	/// are kept apart, in GameManager.GetPackagePrice.
 	/// </summary>
 	public const int PACKAGE_1_GEMS_AMOUNT = 15;
	public const int PACKAGE_2_GEMS_AMOUNT = 35;
	public const int PACKAGE_3_GEMS_AMOUNT = 80;
	public const int PACKAGE_4_GEMS_AMOUNT = 110;

	public const string Bundle_ID = "com.brilaro.angry.fox.simulator";

	/// <summary>
	/// Scene names that GameManager.LoadNextLevel passes to Application.LoadLevelAsync: level 0
	/// loads MainMenu and level 1 loads GamePlay.
	/// </summary>
	public const string MainMenu = "MainMenu";  

    public const string GamePlay = "GamePlay";

    /// <summary>
    /// Values of the form Folder/Name are paths relative to a Resources folder and go to
    /// Resources.Load. The managers load LevelUp, GetPoints, LevelUpEffect, LionessPartner,
    /// LionPartner, LoadingUi, EnjoyingPopup, QuitUi and InAppPurchaseSuccessfull this way.
    /// </summary>
    public const string GameManager = "Level/GameManager";

    public const string SoundManager = "Level/SoundManager";

    public const string HealthBar = "UIPrefabs/EnemyHealthBar";
    public const string LevelUp = "UI/LevelUp";
    public const string QuestComplete = "UI/Quest Complete";
    public const string GetPoints = "UIPrefabs/GetPoints";
    public const string PlayerUIImage = "UIPrefabs/Player1";
    public const string CubUIImage = "UIPrefabs/Cub";
    public const string ElectricTargetMark = "UIPrefabs/ElectricTarget";
    public const string PowerAttackMark = "UIPrefabs/PowerAttackTarget";
    public const string QuestText   = "Quest/Quest";

    public const string BloodExplode = "Effects/Blood";
    public const string BloodSpread = "Effects/bloodSpread";
    public const string RunEffect = "Effects/RunEffect";
    public const string EatEffect = "Effects/Eat";
    public const string LevelUpEffect = "Effects/LevelUpEffect";
    public const string DustEffect = "DustStorm";
    public const string LeavesFalling = "LeavesFallingYellow";
    public const string ClawTrail1 = "Trail1";
    public const string ClawTrail2 = "Trail2";

    public const string PlayerPrefab = "Prefabs/PlayerFox";
    public const string LionessPartner = "FOXNPC/FoxFemalePartner";
    public const string Cub = "FOXNPC/Cub";
    public const string LionPartner = "FOXNPC/FoxMalePartner";
    
    /// <summary>
    /// Keys passed to UIReferenceManager's LockButton, UnLockButton, ShowButton and HideButton.
    /// GameManager.SpecialAttackButtons uses the two special-attack keys, and LevelManager.Update
    /// uses NightVision.
    /// </summary>
    public const string EatButton = "Eat";
    public const string AttackButton = "Attack";
    public const string SprintButton = "Sprint";
    public const string DrinkButton = "Drink";
    public const string SleepButton = "Sleep";
    public const string MateButton = "Mate";
    public const string SneakButton = "Sneak";
    public const string PeeButton = "Pee";
    public const string RoarButton = "Roar";
    public const string ElectricAttackButton = "ElectricAttack";
    public const string PowerAttackButton = "PowerAttack";

    public const string BloodSplash = "BloodSplash";
    public const string NightVision = "NightVision";
    public const string ClawSplash = "ClawSplash";

    public const string DenStats = "DenStats";

    public const string StoragePanel = "Storage";
    public const string StorageButton = "StorageButton";
    public const string JoinClan = "JoinClan";
    public const string GrabButton = "Grab";

    public const string LoadingUi = "UI/Loading";
    public const string RateUsPopup = "UI/RateUs";
    public const string EnjoyingPopup = "UI/Enjoying";
    public const string NotEnoughCoins = "UI/ShortOfCoins";
    public const string UnlockSuccesfull = "UI/Unlocked Successfully";
    public const string SuccesfullPurchase = "UI/Purchase Successfully";
    public const string BuyPopup = "UI/Buy";
    public const string RevivePopup = "UI/Revive";
    public const string VideoNotAvailablePopup = "UI/VideoNotAvailable";
    public const string InAppPurchaseSuccessfull = "UI/InappPurchase Successfully";
    public const string VideoSuccessfully = "UI/Video Successfully";
    public const string QuitUi = "UI/Quit";

    public const string Fruit = "Collect/Fruit";
    public const string Meat = "Collect/Meat";
    public const string FruitStorePanel = "Collect/StoreFruit";
    public const string MeatStorePanel = "Collect/StoreMeat";
    public const string FruitObject = "FOXNPC/Fruit";
    public const string MeatObject = "FOXNPC/Meat";

    public const string MobileJoystickButton = "MobileJoystick";
    /// <summary>
    /// Holds four slots, one flag each. All start false because a fresh array is allocated when the
    /// class loads.
    /// </summary>
    public static bool[] DenCaptured = new bool[4];

    /// <summary>
    /// Holds the XP target for each 0-based level index; the player sees the level as index + 1.
    /// LevelManager never resets XP on a level-up, so each entry acts as a cumulative total.
    /// Example: at index 0 with 240 XP, gaining 50 gives 290 ≥ 250, so the index becomes 1 and the
    /// next target is 500. With 20 entries the highest index is 19, and IncreaseInXp stops leveling
    /// there.
    /// </summary>
    public static float[] XpRequiredToCompleteLevel =  new float[] {250f,500f,1000f,1500f,3000f,4000f,6000f,8000f,10000f,15000f,20000f,30000f,40000f,50000f,60000f,70000f,80000f,90000f,100000f,200000f};
    public static int SmallQuestCompletePrize = 200;
    public static int BigQuestCompletePrize = 500;

    public static float IncreaseEnemyHealthBy =1f;
    /// <summary>
    /// Holds twenty entries, one per level index, matching the length of the XP table.
    /// </summary>
    public static float[] IncresePlayerHealthBy = new float[]{10f,8f,6f,4f,4f,4f,4f,4f,4f,4f
        ,4f,4f,4f,4f,4f,4f,4f,4f,4f,4f};

    public static float PlayerMakeDamage = 2f;
    public static float PlayerRunSpeed = 8f;
    public static float PlayerGetDamage = 1f;
    public static float MaxPartnerCount = 2f;

    public static float PlayerStart_Vitality = 15f;
    public static int IncreaseIn_AgilityBy = 1;
    public static int IncreaseIn_DexterityBy = 1;
    public static int IncreaseIn_VitalityBy = 1;
    /// <summary>
    /// Each cost table holds 16 entries, fewer than the 20 level thresholds, so any index into them
    /// must stay within 0–15.
    /// </summary>
    public static int[] Agility_Cost ={
                                      1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 5, 5, 5, 6, 6};
    public static int[] Dexterity_Cost ={
                                        1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 5, 5, 5, 6, 6};
    public static int[] Vitality_Cost = {
                                        1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 5, 5, 5, 6, 6};

    /// <summary>
    /// GameManager.SetCurrentPlayerSetUp assigns this to Controller.delay, indexed by CurrentLevel.
    /// Example: index 0 gives 0.09, and every index from 2 to 19 gives 0.27.
    /// </summary>
    public static float[] StaminaDescreaseLevel = { 0.09f, 0.18f, 0.27f , 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f, 0.27f };

    /// <summary>
    /// The second ten entries repeat the first ten here and in the hunger table below. Level index
    /// 10 therefore has the same rates as index 0: 0.4 for thirst and 0.8 for hunger.
    /// </summary>
    public static float[] ThirstDescreaseLevel = { 0.4f, 0.6f, 0.8f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f
        ,0.4f, 0.6f, 0.8f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f };
	
    public static float[] HungerDescreaseLevel = { 
		0.8f, 1.2f, 1.6f ,2f,2f,2f,2f,2f,2f,2f
		,0.8f, 1.2f, 1.6f ,2f,2f,2f,2f,2f,2f,2f};

	public static int XpKillAnimal = 50;
	public static int XpMarkArea = 100;
	public static int XpSleep = 100;
	public static int XpKillLargeAnimal = 100;

    public static int rewardImageCount = 0;

    public static int RewardedVidoGems = 3;
    /// <summary>
    /// Android and iOS each get their own token, secret and ad unit IDs.
    /// </summary>
    public const string PLAYHAVEN_ANDROID_APP_TOKEN = "YOUR_PLAYHAVEN_ANDROID_APP_TOKEN";
    public const string PLAYHAVEN_ANDROID_APP_SECRET = "YOUR_PLAYHAVEN_ANDROID_APP_SECRET";
    public const string PLAYHAVEN_IOS_APP_TOKEN = "YOUR_PLAYHAVEN_IOS_APP_TOKEN";
    public const string PLAYHAVEN_IOS_APP_SECRET = "YOUR_PLAYHAVEN_IOS_APP_SECRET";

    public const string MOPUB_INTERSTITIAL_ANDROID = "YOUR_MOPUB_INTERSTITIAL_ANDROID_AD_UNIT_ID";
    public const string MOPUB_VIDEO_ANDROID = "YOUR_MOPUB_VIDEO_ANDROID_AD_UNIT_ID";

    public const string MOPUB_INTERSTITIAL_IOS = "YOUR_MOPUB_INTERSTITIAL_IOS_AD_UNIT_ID";
    public const string MOPUB_VIDEO_IOS = "YOUR_MOPUB_VIDEO_IOS_AD_UNIT_ID";

    public const string UNITYADS_ZONEID_ANDROID = "rewardedVideoZone";
    public const string UNITYADS_ZONEID_IOS = "rewardedVideoZone";

    /// <summary>
    /// Holds an untyped shared Hashtable, so every reader must cast the keys and values it takes
    /// out.
    /// </summary>
    public static Hashtable DenData = new Hashtable();
    /// <summary>
    /// Lists the tutorial steps in display order. The first six end with the prompt to tap Next,
    /// and the last two do not.
    /// </summary>
    public static string[] TutorialString = new string[]{
        "Use joystick to move your Fox \n ( Tap Next to continue )",
        "Tap Sprint button to toggle run mode \n ( Tap Next to continue )",
        "Swipe to look around and pinch to adjust zoom \n ( Tap Next to continue )",
        "Tap Attack button to launch attack \n ( Tap Next to continue )",
        "Pounce attack will kill your enemies quickly \n ( Tap Next to continue )",
        "Keep the bars on the top full to stay alive \n ( Tap Next to continue )",
        "Tap Fox icon on top left icon to explore menus",
        "Tap Map icon in menus to see Missions/Quests"
    };

    public const string Twitter_Url = "https://twitter.com/Brilaro";
    public const string Fb_Url = "https://www.facebook.com/Brilaro";
    public const string MoreGame_Url = "https://play.google.com/store/apps/developer?id=Brilaro";
    public const string Inapp_Currency = "Gems";

    public const string ANDROID_RATEUS_LINK = "market://details?id=com.brilaro.angry.fox.simulator";
    public const string IOS7_RATEUS_LINK = "itms-apps://itunes.apple.com/app/idYOUR_APPSTORE_ID?at=YOUR_AFFILIATE_TOKEN";
    public const string IOS_RATEUS_LINK = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APPSTORE_ID";

    public static string[] Main_Lion_Names = new string[]
	{
		"Fennec"
	};

    /// <summary>
    /// LevelManager.ActiveCubAsPartner picks one with the int overload of Random.Range, which
    /// excludes the upper bound, so each of the four names is possible. Names can repeat across
    /// grown cubs.
    /// </summary>
    public static string[] Lion_Names = new string[]
    {
        "Simien","Arctic","Culpeo","Corsac"
    };
	
	public static string[] Game_Tips = new string[]{
		"Complete quests to earn rewards.",
		"Completing a level improves your abilities.",
		"Mate and grow your pups for hunt.",
		"Eat, Drink and Sleep.",
		"Beat Foxes and build a clan.",
		"Power attack can kill mighty bosses in one go.",
		"Spot your enemies on map and hunt them.",
		"Resurrect your Fox by watching a free Ad",
		"Improve your abilities and kill quickly.",
		"Customise your Fox with different colors.",
		"Keep an eye on your health and energy levels.",
		"Night vision can help you to spot enemies in darkness.",
		"Mark your den and sleep.",
		"Use Electric Attack to kill escaping animals."
	}; 
}
