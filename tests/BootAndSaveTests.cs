/*
 * Checks start-up, the menu and saving across restarts. Each test builds a scene with World.Menu
 * or World.Game, drives it with World.Do commands such as press, wait, key and goto, then reads
 * scene objects, UserPrefs and the PreviewLabs store. Values set before World.Menu(false) or
 * SecondProcess and asserted after it show what the save carried over, and each test ends with
 * World.NoErrors.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using Xunit;

public class BootAndSaveTests
{
	/// <summary>
	/// Called after a test has saved; the assertions that follow compare against values captured
	/// before the call, so they pass only when the save carried those values over.
	/// </summary>
	static void SecondProcess()
	{
		World.Game(false);
	}

	/// <summary>
	/// The fur colour lives on this material, and the save keeps it as six hex digits, so Color(0,
	/// 1, 1) comes back as "00FFFF".
	/// </summary>
	static Material Fur(GameObject fox) { return fox.transform.FindChild("Red Fox").GetComponent<SkinnedMeshRenderer>().material; }

	/// <summary>
	/// Whether MainMenu and DailyReward are active, in that order; the reward and menu buttons are
	/// expected to swap them.
	/// </summary>
	static (bool, bool) Panels() { return (World.Named("MainMenu").activeSelf, World.Named("DailyReward").activeSelf); }

	static bool Triggered(params string[] names)
	{
		Animator wolf = World.Named("Wolf").GetComponent<Animator>();
		// True only when the set flags among Roar, Rest and Eat are exactly the ones named, so
		// Triggered("Roar") fails once Rest is also on.
		return new[] { "Roar", "Rest", "Eat" }.All(n => wolf.GetBool(n) == names.Contains(n));
	}

	[Fact]
	public void BootMakesTheManagersOnceLoadsThePrefsAndPlaysTheMenu()
	{
		World.Menu();
		UserPrefs.Gems = 9;
		UserPrefs.Save();
		// Reloading the menu must read back the 9 gems saved just before.
		World.Menu(false);
		Assert.Equal(9, UserPrefs.Gems);
		Assert.Equal(GameManager.GameState.MAINMENU, GameManager.Instance.GetCurrentGameState());
		Assert.Equal(new[] { "video" }, Advertisement.Requests);
		Assert.True(Triggered("Roar"));
		// Each wait of 10.1 seconds is expected to add the next Wolf flag, Rest and then Eat,
		// while Roar stays set.
		World.Do("wait 10.1");
		Assert.True(Triggered("Roar", "Rest"));
		World.Do("wait 10.1");
		Assert.True(Triggered("Roar", "Rest", "Eat"));
		World.Do("press initManager.ShowReward");
		Assert.Equal((false, true), Panels());
		World.Do("press initManager.ShowMainMenu");
		Assert.Equal((true, false), Panels());
		// Loading the menu scene again must leave one Manager and one SoundManager, and Escape
		// there asks the application to quit.
		Application.LoadLevel(Constants.MainMenu);
		World.Do("key Escape");
		Assert.Single(GameObject.FindGameObjectsWithTag("Manager"));
		Assert.Single(GameObject.FindGameObjectsWithTag("SoundManager"));
		Assert.True(Application.quitRequested);
		World.NoErrors();
	}

	[Fact]
	public void PlayOnANewSaveMakesTheFoxAndSavesItAsRecordOne()
	{
		World.Menu();
		// With ElectricAttack at 0 its lock shows, while PowerAttack, left as it is, shows none.
		UserPrefs.ElectricAttack = 0;
		// At 0.9 seconds the tutorial text is still empty and 0.2 seconds later it holds the first
		// tutorial string, so it appears between those two times.
		World.Do("press GameManager.LoadLevel 1", "wait 0.9");
		Assert.Equal(string.Empty, World.Named("TutorialText").GetComponent<TMPro.TextMeshProUGUI>().text);
		World.Do("wait 0.2");
		GameObject fox = World.Fox;
		Assert.Equal("Fennec", fox.name);
		Assert.Equal(World.Named("PlayerStart").transform.position, fox.transform.position);
		// The record reads a key of Fennec and digits, the name Fennec, M, the position and six
		// hex digits of fur colour, split by "|".
		Assert.Matches(@"^Fennec\d+\|Fennec\|M\|\(0\.0, 0\.0, 0\.0\)\|[0-9A-F]{6}$", (string)UserPrefs.PlayerRecord["1"]);
		Assert.Same(fox.transform.FindChild("FollowTarget"), Camera.main.GetComponent<SmoothFollow>().target);
		Assert.Equal("Deer", QuestManager.Instance.KillObjects[0].KillObjectName);
		Assert.Equal("Pride Rocks|False", UserPrefs.DenRecord["1"]);
		Assert.True(World.Named("ElectricAttack").transform.FindChild("lock").gameObject.activeSelf);
		Assert.False(World.Named("PowerAttack").transform.FindChild("lock").gameObject.activeSelf);
		Assert.Equal(Constants.TutorialString[0], World.Named("TutorialText").GetComponent<TMPro.TextMeshProUGUI>().text);
		Assert.Equal(new[] { fox }, World.Find<PlyerSaveData>().Pride);
		Assert.Equal(GameManager.GameState.GamePlay, GameManager.Instance.GetCurrentGameState());
		World.NoErrors();
	}

	[Fact]
	public void ASecondProcessContinuesWithThePackTheDensTheQuestsAndTheStats()
	{
		World.Game();
		// Joins directly instead of by defeat, then peeing at DenArea2 for 3.5 seconds marks that
		// den owned before the save.
		World.Named("Fox (1)").GetComponent<Charactor>().JoinClan();
		World.Do("goto DenArea2", "press ControllerUi.onButtonPress Pee", "wait 3.5");
		UserPrefs.Gems = 12;
		UserPrefs.dexterity = 6;
		World.Fox.transform.position = new Vector3(2.5f, 0f, -4.5f);
		Fur(World.Fox).color = new Color(0f, 1f, 1f);
		int level = UserPrefs.CurrentLevel;
		float xp = UserPrefs.CurrentLevelXP;
		string name = GameObject.FindWithTag("PlayerPartner").name;
		GameManager.Instance.SaveAllData();
		SecondProcess();
		Assert.Equal(new Vector3(2.5f, 0f, -4.5f), World.Fox.transform.position);
		Assert.Equal("00FFFF", Fur(World.Fox).color.ToHexStringRGB());
		GameObject partner = GameObject.FindWithTag("PlayerPartner");
		Assert.Equal(name, partner.name);
		Assert.True(partner.GetComponent<Controller>().isFemale);
		Assert.Equal(new Vector3(20f, 0f, 5f), partner.transform.position);
		Assert.True(World.Named("DenArea2").GetComponent<DenScript>().OwnDen);
		Assert.DoesNotContain(QuestManager.Instance.TaskObj, t => t.Name == "Pride Rocks");
		Assert.Equal((12, 6, level, xp), (UserPrefs.Gems, UserPrefs.dexterity, UserPrefs.CurrentLevel, UserPrefs.CurrentLevelXP));
		World.NoErrors();
	}

	[Fact]
	public void PrefsTablesAreSavedAsNumberedRecordsOnceAndReadBack()
	{
		World.Menu();
		UserPrefs.PlayerRecord["1"] = "Fennec3|Fennec|M|(0.0, 0.0, 0.0)|FFFFFF";
		UserPrefs.PlayerRecord["2"] = "Fox5|Arctic|F|(1.5, 0.0, -2.0)|00FF00";
		UserPrefs.DenRecord["1"] = "Pride Rocks|True";
		UserPrefs.Save();
		// Saving twice must not repeat entries: each record is stored once as key, "+", value and
		// "_".
		UserPrefs.Save();
		Assert.Equal("1+Fennec3|Fennec|M|(0.0, 0.0, 0.0)|FFFFFF_2+Fox5|Arctic|F|(1.5, 0.0, -2.0)|00FF00_", PreviewLabs.PlayerPrefs.GetString("PlayerRecord"));
		Assert.Equal("1+Pride Rocks|True_", PreviewLabs.PlayerPrefs.GetString("DenRecord"));
		World.Menu(false);
		Assert.Equal("Fox5|Arctic|F|(1.5, 0.0, -2.0)|00FF00", UserPrefs.PlayerRecord["2"]);
		Assert.Equal("Pride Rocks|True", UserPrefs.DenRecord["1"]);
		World.NoErrors();
	}

	[Fact]
	public void SavingAPartnerNeverOverwritesAnotherMembersRecord()
	{
		World.Game();
		PlyerSaveData save = World.Find<PlyerSaveData>();
		// Two partners with different keys each get a record of their own, so both come back after
		// the restart.
		save.SaveUnit("Fox12", "Arctic", "F", new Vector3(20f, 0f, 5f), "FFFFFF");
		save.SaveUnit("Fox1", "Corsac", "M", new Vector3(-15f, 0f, 5f), "FFFFFF");
		SecondProcess();
		Assert.Equal(new[] { "Arctic", "Corsac" }, GameObject.FindGameObjectsWithTag("PlayerPartner").Select(p => p.name).OrderBy(n => n));
		World.NoErrors();
	}
}
