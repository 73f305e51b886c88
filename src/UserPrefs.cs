/*
 * Holds the game's settings and progress in static fields and moves them to and from
 * PreviewLabs.PlayerPrefs. Save turns the two record hashtables into text, writes the settings and
 * progress keys, and then calls Flush. Load reads each key back using the field's current value as
 * the fallback, so the field initializers act as defaults for keys never stored. The smaller save
 * methods write just a few keys and do not call Flush. The record hashtables are rebuilt from text
 * only once the first-run flag that Save stores reads true.
 */
using UnityEngine;
using System.Collections;

public class UserPrefs : MonoBehaviour{

	
	public static int CurrentLevel;
	public static int Gems = 5;

	
	
	public static float CurrentLevelXP;
  	public static Hashtable PlayerRecord = new Hashtable();
	public static Hashtable DenRecord = new Hashtable();
	public static bool isSound = false;
	public static bool isMusic = false;
	public static bool hasRated = false;
	public static bool isShadow = false;
	public static bool isBlood = true;
	public static int GameQuality = 0;
	public static bool FreeCamera = false;
	public static string QuestData = string.Empty;
	public static bool FirstTimeGameRun;
	public static int QuestCompleted = 0;
	public static int ElectricAttack = 2;
	public static int PowerAttack = 2;
	public static bool IsTutorialFinished = false;
	public static bool isMenuTutorialFinished = false;
	public static int GameVolume = 18;
	public static bool hasCub = false;
	public static bool isGrownCubUp = false;
	public static int UpgradePoint = 0;
	public static int Agility  = 4;
	public static int dexterity = 4;
	public static int vitality = 4;
	public static int fruits = 0;
	public static int Meat = 0;
	public static int AttackPowerLevel = 1;

	/// <summary>
	/// Text forms of PlayerRecord and DenRecord, shaped like "1+value_2+value_". ConvertToString
	/// fills them before saving and ConvertBackToHashTable parses them after loading.
	/// </summary>
	private static string playerRecordText = string.Empty;
	private static string denRecordText = string.Empty;

	public static bool isIgnoreAds = false;
	public static bool isUpsightConfigured = false;
	public static bool isAmazonBuild = false;

	
	
	public static void Save()
	{
		// These are cleared first because ConvertToString appends to them, so without this a
		// second Save would repeat every record.
		playerRecordText = string.Empty;
		denRecordText = string.Empty;
		ConvertToString ();
		PreviewLabs.PlayerPrefs.SetInt ("CurrentLevel",CurrentLevel);
		PreviewLabs.PlayerPrefs.SetFloat ("CurrentLevelXP",CurrentLevelXP);
		PreviewLabs.PlayerPrefs.SetInt ("Gems",Gems);
		PreviewLabs.PlayerPrefs.SetString ("QuestData",QuestData);
		PreviewLabs.PlayerPrefs.SetInt ("QuestCompleted",QuestCompleted);
		PreviewLabs.PlayerPrefs.SetString("PlayerRecord",playerRecordText);
		PreviewLabs.PlayerPrefs.SetString("DenRecord",denRecordText);
		PreviewLabs.PlayerPrefs.SetBool("IsTutorialFinished",IsTutorialFinished);
		PreviewLabs.PlayerPrefs.SetBool("isMenuTutorialFinished",isMenuTutorialFinished);
		PreviewLabs.PlayerPrefs.SetBool("isSound",isSound);
		PreviewLabs.PlayerPrefs.SetBool("isMusic",isMusic);
		PreviewLabs.PlayerPrefs.SetBool("isShadow",isShadow);
		PreviewLabs.PlayerPrefs.SetBool("isBlood",isBlood);
		PreviewLabs.PlayerPrefs.SetBool("hasRated",hasRated);
		PreviewLabs.PlayerPrefs.SetInt("GameQuality",GameQuality);
		PreviewLabs.PlayerPrefs.SetBool("FreeCamera",FreeCamera);
		PreviewLabs.PlayerPrefs.SetBool("hasCub",hasCub);
		PreviewLabs.PlayerPrefs.SetBool("isGrownCubUp",isGrownCubUp);
		PreviewLabs.PlayerPrefs.SetInt("GameVolume",GameVolume);
		PreviewLabs.PlayerPrefs.SetBool("isIgnoreAds",isIgnoreAds);
		PreviewLabs.PlayerPrefs.SetBool("isUpsightConfigured",isUpsightConfigured);
		PreviewLabs.PlayerPrefs.SetBool("isAmazonBuild",isAmazonBuild);
		PreviewLabs.PlayerPrefs.SetInt("UpgradePoint",UpgradePoint);
		PreviewLabs.PlayerPrefs.SetInt("Agility",Agility);
		PreviewLabs.PlayerPrefs.SetInt("dexterity",dexterity);
		PreviewLabs.PlayerPrefs.SetInt("vitality",vitality);
		PreviewLabs.PlayerPrefs.SetInt("Meat",Meat);
		PreviewLabs.PlayerPrefs.SetInt("fruits",fruits);
		PreviewLabs.PlayerPrefs.SetInt("ElectricAttack",ElectricAttack);
		PreviewLabs.PlayerPrefs.SetInt("PowerAttack",PowerAttack);

		
		
		// Load reads this same key, with the same spelling, into FirstTimeGameRun, and that flag
		// gates the rebuilding of the record hashtables.
		if(!PreviewLabs.PlayerPrefs.GetBool("FirsTimeGameRun"))
		{
			PreviewLabs.PlayerPrefs.SetBool("FirsTimeGameRun",true);
		}
		PreviewLabs.PlayerPrefs.Flush ();
	}

	/// <summary>
	/// Writes only the two attack counts, and does not call Flush as Save does.
	/// </summary>
	public static void SavePowerButtonsStats()
	{
		PreviewLabs.PlayerPrefs.SetInt("ElectricAttack",ElectricAttack);
		PreviewLabs.PlayerPrefs.SetInt("PowerAttack",PowerAttack);
		
	}

	public static void SaveQuest()
	{
		PreviewLabs.PlayerPrefs.SetString ("QuestData",QuestData);
	}
	
	/// <summary>
	/// Writes only the level and XP, and, like SaveQuest, does not call Flush.
	/// </summary>
	public static void saveXp()
	{
		PreviewLabs.PlayerPrefs.SetInt ("CurrentLevel",CurrentLevel);
		PreviewLabs.PlayerPrefs.SetFloat ("CurrentLevelXP",CurrentLevelXP);
	}

	
	
	public static void Load()
	{
		CurrentLevel = PreviewLabs.PlayerPrefs.GetInt("CurrentLevel",CurrentLevel);
		// The XP is written with SetFloat but read back through GetString and float.Parse, with
		// the current value's text as the fallback when the key is missing.
		CurrentLevelXP = float.Parse(PreviewLabs.PlayerPrefs.GetString("CurrentLevelXP",CurrentLevelXP.ToString()));
		Gems = PreviewLabs.PlayerPrefs.GetInt("Gems",Gems);
		playerRecordText = PreviewLabs.PlayerPrefs.GetString("PlayerRecord",playerRecordText);
		denRecordText = PreviewLabs.PlayerPrefs.GetString("DenRecord",denRecordText);
		ElectricAttack = PreviewLabs.PlayerPrefs.GetInt("ElectricAttack",ElectricAttack);
		PowerAttack = PreviewLabs.PlayerPrefs.GetInt("PowerAttack",PowerAttack);
		QuestData = PreviewLabs.PlayerPrefs.GetString("QuestData",QuestData);
		IsTutorialFinished = PreviewLabs.PlayerPrefs.GetBool("IsTutorialFinished",IsTutorialFinished);
		isMenuTutorialFinished = PreviewLabs.PlayerPrefs.GetBool("isMenuTutorialFinished",isMenuTutorialFinished);
		hasCub = PreviewLabs.PlayerPrefs.GetBool("hasCub",hasCub);
		isGrownCubUp = PreviewLabs.PlayerPrefs.GetBool("isGrownCubUp",isGrownCubUp);
		isSound = PreviewLabs.PlayerPrefs.GetBool("isSound",isSound);
		isMusic = PreviewLabs.PlayerPrefs.GetBool("isMusic",isMusic);
		isShadow = PreviewLabs.PlayerPrefs.GetBool("isShadow",isShadow);
		isBlood = PreviewLabs.PlayerPrefs.GetBool("isBlood",isBlood);
		GameQuality = PreviewLabs.PlayerPrefs.GetInt ("GameQuality",GameQuality);
		QuestCompleted = PreviewLabs.PlayerPrefs.GetInt ("QuestCompleted",QuestCompleted);
		FreeCamera = PreviewLabs.PlayerPrefs.GetBool ("FreeCamera",FreeCamera);
		GameVolume = PreviewLabs.PlayerPrefs.GetInt ("GameVolume",GameVolume);
		// Unlike the other keys, no fallback is passed here, so this takes whatever GetBool
		// returns for a missing key until a Save has stored the flag.
		FirstTimeGameRun = PreviewLabs.PlayerPrefs.GetBool("FirsTimeGameRun");
		hasRated = PreviewLabs.PlayerPrefs.GetBool("hasRated",hasRated);
		isIgnoreAds = PreviewLabs.PlayerPrefs.GetBool("isIgnoreAds",isIgnoreAds);
		isUpsightConfigured = PreviewLabs.PlayerPrefs.GetBool("isUpsightConfigured",isUpsightConfigured);
		isAmazonBuild = PreviewLabs.PlayerPrefs.GetBool("isAmazonBuild",isAmazonBuild);
		UpgradePoint = PreviewLabs.PlayerPrefs.GetInt("UpgradePoint",UpgradePoint);
		Agility = PreviewLabs.PlayerPrefs.GetInt("Agility",Agility);
		dexterity = PreviewLabs.PlayerPrefs.GetInt("dexterity",dexterity);
		vitality = PreviewLabs.PlayerPrefs.GetInt("vitality",vitality);
		Meat = PreviewLabs.PlayerPrefs.GetInt("Meat",Meat);
		fruits = PreviewLabs.PlayerPrefs.GetInt("fruits",fruits);
		// The records are rebuilt only when the first-run flag stored by Save reads true.
		if (FirstTimeGameRun) {
			ConvertBackToHashTable ();		
		}
	}

	/// <summary>
	/// Looks up entries by the string keys "1" through the table's Count, in order, and adds
	/// nothing when a lookup is null. Each value is written with its string form, so
	/// {"1":"wolf","2":"bear"} becomes "1+wolf_2+bear_".
	/// </summary>
	private static void ConvertToString ()
	{
		for (int i = 0; i < PlayerRecord.Count; i++) {
			if (PlayerRecord [string.Empty + (i + 1)] != null) {
				playerRecordText = playerRecordText + (i + 1) + "+" + PlayerRecord [string.Empty + (i + 1)] + "_";		
			}
		}
		for (int i = 0; i < DenRecord.Count; i++) {
			if (DenRecord [string.Empty + (i + 1)] != null) {
				denRecordText = denRecordText + (i + 1) + "+" + DenRecord [string.Empty + (i + 1)] + "_";
			}
		}
	}

	/// <summary>
	/// Splits each text on '_' into entries and each entry on '+' into key and value, then adds
	/// them as strings. The empty piece after the trailing '_' is skipped, and a key already in the
	/// table keeps its current value. For example, "1+wolf_2+bear_" yields keys "1" and "2" with
	/// values "wolf" and "bear".
	/// </summary>
	private static void ConvertBackToHashTable ()
	{
		string[] res = playerRecordText.Split('_');
		foreach (string _val in res) {
			if (_val != string.Empty) {
				string[] pair = _val.Split ('+');
				// Pieces are taken two at a time, so in each pair the key comes first and the
				// value second.
				for (int i = 0; i < pair.Length; i+=2) {
					if (!PlayerRecord.ContainsKey (pair [i])) {
						PlayerRecord.Add (pair [i], pair [i + 1]);
					}
				}
	 		}
		}
		string[] dres = denRecordText.Split('_');
		foreach (string _val in dres) {
			if (_val != string.Empty) {
				string[] pair = _val.Split ('+');
				for (int i = 0; i < pair.Length; i+=2) {
					if (!DenRecord.ContainsKey (pair [i])) {
						DenRecord.Add (pair [i], pair [i + 1]);
					}
				}
 			}
		}
	}
	
}
