/*
 * Checks what is seen around the fox: weather triggers, the clock and night vision following the
 * day cycle, the level map, HUD panels and the camera's touch controls. It also covers attack
 * markers, the tutorial, scene changes through Home, Escape, death and revive, and the AI wake
 * range and herd setup. ClockAt moves time by writing the weather system's start time, so each
 * clock check expects the text to refresh within one 0.1 s wait. Tests that call World.Game(false)
 * reboot on the same save to prove a state was stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class WorldViewTests
{
	/// <summary>
	/// startTime is a fraction of a day, so hour h becomes h / 24; for example 12 becomes 0.5.
	/// </summary>
	static string ClockAt(float hour)
	{
		World.Find<UniStormMobileWeatherSystem_C>().startTime = hour / 24f;
		World.Do("wait 0.1");
		return World.Text("ClockText");
	}

	static bool NightVision() { return World.Named("NightVisionEffect").GetComponent<AdvancedNightVision.DemoAdvancedNightVision>().enabled; }

	static float Hud() { return World.Named("Controlls").GetComponent<CanvasGroup>().alpha; }

	/// <summary>
	/// Reads the private agents list by reflection; this throws if the herd type has no instance
	/// field named agents.
	/// </summary>
	static List<BehaviorTree> Agents(object herd) { return (List<BehaviorTree>)herd.GetType().GetField("agents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(herd); }

	[Fact]
	public void WeatherTriggersClockTextsAndNightVisionFollowTheDay()
	{
		World.Game();
		// The snow trigger fixes the weather to Snow Storm and sets the temperature and date texts
		// shown.
		World.Do("goto SnowTrigger", "wait 0.5");
		Assert.Equal("Current Weather:Snow Storm", World.Text("WeatherText"));
		Assert.Equal("Current Temperature:20°", World.Text("TempText"));
		Assert.Equal("Date:1/1/2016", World.Text("DateText"));
		// At 20:00 the night vision button is offered; at noon both the button and its running
		// effect are switched off.
		Assert.Equal("Current Time:20:00", ClockAt(20f));
		Assert.True(World.Named("NightVision").activeSelf);
		World.Do("press EffectReferance.ActiveNightVision");
		Assert.True(NightVision());
		ClockAt(12f);
		Assert.False(World.Named("NightVision").activeSelf);
		Assert.False(NightVision());
		World.NoErrors();
	}

	[Fact]
	public void TwelveHourClockShowsMidnightAndNoonAsTwelve()
	{
		World.Game();
		World.Find<ClockUniStorm>().use12hourclock = true;
		Assert.Equal("Current Time:12:00 AM", ClockAt(0f));
		Assert.Equal("Current Time:12:00 PM", ClockAt(12f));
		Assert.Equal("Current Time:3:00 PM", ClockAt(15f));
		World.NoErrors();
	}

	[Fact]
	public void RainTriggerRainsAndLeavingAnyTriggerPicksSunRainOrClouds()
	{
		World.Game();
		World.Do("goto RainTrigger", "wait 0.1");
		// The rain trigger picks one of three rain kinds, and leaving it picks sunny, light rain
		// or mostly cloudy, so any of each set is accepted.
		Assert.Contains(World.Text("WeatherText"), new[] { "Current Weather:Light Rain", "Current Weather:Heavy Rain", "Current Weather:Thunder Storm" });
		World.Do("goto PlayerStart", "wait 0.1");
		Assert.Contains(World.Text("WeatherText"), new[] { "Current Weather:Sunny", "Current Weather:Light Rain", "Current Weather:Mostly Cloudy" });
		World.NoErrors();
	}

	[Fact]
	public void MapPlacesBlipsFromWorldPositionsAndScrollsToThePlayer()
	{
		World.Game();
		World.Do("goto StagArea");
		// Facing 90° in the world shows on the map as a 270° arrow.
		World.Fox.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		World.Do("press InGameMenu/GameObject.SetActive true", "wait 0.1");
		LevelMap map = World.Find<LevelMap>();
		Assert.Equal(new Vector2(50f, 0f), (Vector2)map.PlayerBlip.localPosition);
		Assert.Equal(270f, map.PlayerBlip.GetChild(0).localEulerAngles.z, 2);
		Assert.Equal(new Vector2(-15f, 15f), (Vector2)map.homeBlip1.localPosition);
		Vector3 deer = World.Named("DeerArea").transform.position;
		// Area blips are placed at half their world z, so a z of 40 maps to y 20.
		Assert.Equal(deer.z / 2f, map.DeerBlip.localPosition.y, 3);
		Assert.Equal(World.Named("WolfArea").transform.position.z / 2f, map.WolfBlip.localPosition.y, 3);
		// The map scrolls horizontally to 0.05 to bring the player's blip into view.
		Assert.Equal(0.05f, World.Named("MapScroll").GetComponent<ScrollRect>().horizontalNormalizedPosition, 3);
		World.NoErrors();
	}

	[Fact]
	public void HudPanelsShowTheValuesBehindThem()
	{
		World.Game();
		World.Do("goto Deer", "key Space", "wait 1.1");
		Charactor deer = World.Named("Deer").GetComponent<Charactor>();
		// After one hit, the health panel shows the deer's current health as a fraction of its
		// maximum.
		Assert.Equal(deer.getHealth() / deer.Health, World.Find<HealthSystem>().HealthBarFillImage.fillAmount, 1);
		World.Fox.GetComponent<PlayerStatsSystem>().CurrentHunger = 7.5f;
		World.Do("press InGameMenu/GameObject.SetActive true", "press ShopPanel/GameObject.SetActive true", "wait 0.1");
		// Hunger 7.5 shows as a half bar in both panels, so a full bar is 15.
		Assert.Equal(0.5f, World.Find<PlayerSelectionSystem>().Hunger.fillAmount, 2);
		Assert.Equal("2", World.Find<CurrentPower>().ElectricAttackButton.GetComponentInChildren<Text>().text);
		PrideStats lead = World.Named("Member0").GetComponent<PrideStats>();
		Assert.Equal("Fennec", lead.Name.text);
		Assert.Equal(0.5f, lead.PlayerStats.Hunger.fillAmount, 2);
		// The second pride slot is dimmed to 0.25 while no partner has joined.
		Assert.Equal(0.25f, World.Named("Member1").GetComponent<CanvasGroup>().alpha);
		Assert.Equal("Total: 5", World.Text("TotalGems"));
		World.NoErrors();
	}

	[Fact]
	public void SwipeAndPinchTurnLiftAndZoomTheCameraAndFollowersTrackIt()
	{
		World.Game();
		SmoothFollow follow = World.Find<SmoothFollow>();
		// A one-finger drag from (600,300) to (720,240) turns and lifts the camera, and spreading
		// two fingers from 200 to 400 apart zooms it. The results are rotation 2, height 4 and
		// distance 6.
		World.Do("touch 600,300", "touch 720,240", "wait 0.1", "release", "touch 500,300 700,300", "touch 400,300 800,300", "release", "wait 0.1");
		Assert.Equal(2f, follow.RotationY, 3);
		Assert.Equal(4f, follow.height, 3);
		Assert.Equal(6f, follow.distance, 3);
		Transform cam = Camera.main.transform;
		// The minimap camera sits 18 units straight below the main camera, and the den label faces
		// the same way as the camera.
		Assert.Equal(cam.position + Vector3.down * 18f, World.Named("MiniMapCamera").transform.position);
		Assert.True(Vector3.Distance(cam.forward, World.Named("DenLabel").transform.forward) < 0.001f);
		World.NoErrors();
	}

	[Fact]
	public void CameraHeightAndDistanceStopAtTheirBounds()
	{
		World.Game();
		SmoothFollow follow = World.Find<SmoothFollow>();
		// A drag across the full screen height and a pinch from 100 to 1200 apart overshoot both
		// limits, which clamp height at 12 and distance at 1.5.
		World.Do("touch 600,710", "touch 600,10", "release", "touch 600,360 700,360", "touch 40,360 1240,360", "release");
		Assert.Equal(12f, follow.height);
		Assert.Equal(1.5f, follow.distance);
		World.NoErrors();
	}

	[Fact]
	public void ElectricMarkersFollowTheirTargetsOnScreenAndHideBehindTheCamera()
	{
		World.Game();
		World.Do("goto Deer", "wait 0.1", "press ControllerUi.onButtonPress ElectricAttack", "wait 0.1");
		ElectricAttakMarkTarget[] marks = Object.FindObjectsOfType<ElectricAttakMarkTarget>();
		// At least one marker is hidden because its target is behind the camera, and every visible
		// marker sits on its target's screen point.
		Assert.Contains(marks, m => !m.TargetMarkImage.enabled);
		foreach (ElectricAttakMarkTarget mark in marks.Where(m => m.TargetMarkImage.enabled))
			Assert.Equal(Camera.main.WorldToScreenPoint(mark.Target.position), mark.transform.position);
		World.NoErrors();
	}

	[Fact]
	public void TutorialWalksSevenStepsThenSavesItsEndAndIsSkippedNextTime()
	{
		World.Game();
		TutorialManager tutorial = World.Find<TutorialManager>();
		// Each ShowTutorial press shows the next TutorialString entry and activates that step's
		// object. After the sixth press the panel closes and the quest button shows.
		Assert.Equal(Constants.TutorialString[0], tutorial.TutorialPanelText.text);
		for (int i = 1; i < 7; i++)
		{
			World.Do("press TutorialManager.ShowTutorial");
			Assert.Equal(Constants.TutorialString[i], tutorial.TutorialPanelText.text);
			Assert.True(tutorial.setObjectActive[i].activeSelf);
		}
		Assert.False(World.Named("Tutorial").activeSelf);
		Assert.True(World.Named("QuestButton").activeSelf);
		World.NoErrors();
		// Rebooting on the same save shows the finished flag was stored and the tutorial is
		// skipped.
		World.Game(false);
		Assert.True(UserPrefs.IsTutorialFinished);
		Assert.False(World.Named("Tutorial").activeSelf);
		Assert.True(World.Named("QuestButton").activeSelf);
	}

	[Fact]
	public void TopStatsComeBackWithTheirTutorialStep()
	{
		World.Game();
		// Five presses reach the step that restores TopStats to full opacity.
		World.Do("press TutorialManager.ShowTutorial", "press TutorialManager.ShowTutorial", "press TutorialManager.ShowTutorial", "press TutorialManager.ShowTutorial", "press TutorialManager.ShowTutorial");
		Assert.Equal(1f, World.Named("TopStats").GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void MenuTutorialShowsUntilSeen()
	{
		World.Game();
		Assert.True(World.Named("MenuTutorial").activeSelf);
		// Marking the menu tutorial seen hides it now and on the next boot with the same save.
		World.Do("press TutorialManager.MenuTutorialIsSeen");
		Assert.False(World.Named("MenuTutorial").activeSelf);
		World.NoErrors();
		World.Game(false);
		Assert.False(World.Named("MenuTutorial").activeSelf);
	}

	[Fact]
	public void HomeSavesTheFoxWhereItStandsAndPlayBringsItBack()
	{
		World.Game();
		// Home at DenArea3 stores where the fox stands and returns to the main menu scene and
		// state. Play then puts the fox back at that spot.
		World.Do("goto DenArea3", "press GameManager.OnHomeButtonPress 0", "wait 0.1");
		Assert.Equal(Constants.MainMenu, Application.loadedLevelName);
		Assert.Equal(GameManager.GameState.MAINMENU, GameManager.Instance.GetCurrentGameState());
		Assert.NotNull(World.Find<initManager>());
		World.Do("press GameManager.LoadLevel 1", "wait 1.5");
		Assert.Equal(World.Named("DenArea3").transform.position, World.Fox.transform.position);
		World.NoErrors();
	}

	[Fact]
	public void EscapeClosesThePopupThenTheMenuElseOpensQuit()
	{
		World.Game();
		// Escape first closes the open menu. With nothing open it brings up Quit, hides the HUD
		// and mutes the music, and another Escape undoes all three.
		World.Do("press InGameMenu/GameObject.SetActive true", "key Escape");
		Assert.False(World.Named("InGameMenu").activeSelf);
		World.Do("key Escape", "wait 0.1");
		Assert.True(World.Popup("Quit"));
		Assert.Equal(0f, Hud());
		Assert.True(SoundManager.Instance.MusicSource.mute);
		World.Do("key Escape", "wait 0.1");
		Assert.False(World.Popup("Quit"));
		Assert.Equal(1f, Hud());
		Assert.False(SoundManager.Instance.MusicSource.mute);
		World.NoErrors();
	}

	[Fact]
	public void DeathRestartReloadsTheGameAfterFiveSeconds()
	{
		World.Game();
		GameObject fox = World.Fox;
		// ResetGamePlay hides the HUD and reloads after 5 s. At 4.9 s the old fox still exists; by
		// 5.1 s it is gone and a new object is tagged Player.
		World.Do("press GameManager.ResetGamePlay", "wait 4.9");
		Assert.Equal(0f, Hud());
		Assert.True(fox != null);
		World.Do("wait 0.2");
		// == uses Unity's overloaded equality, which treats a destroyed object as null.
		Assert.True(fox == null);
		Assert.NotNull(World.Fox);
		World.NoErrors();
	}

	[Fact]
	public void ReviveStartOverAndQuitExitLoadTheirScenes()
	{
		World.Game();
		World.Fox.GetComponent<PlayerStatsSystem>().CurrentHunger = 0.005f;
		// Starving to death opens Revive. StartOver brings the fox back alive and closes the
		// popup, and Exit on the Quit popup then loads the main menu.
		World.Do("wait 1.5", "press Revive(Clone)/PopUp.OnButtonPress StartOver", "wait 1.5");
		Assert.False(World.Fox.GetComponent<Controller>().IsDeath);
		Assert.False(World.Popup("Revive"));
		World.Do("key Escape", "wait 0.1", "press Quit(Clone)/PopUp.OnButtonPress Exit", "wait 0.1");
		Assert.Equal(Constants.MainMenu, Application.loadedLevelName);
		World.NoErrors();
	}

	[Fact]
	public void EnemiesWakeInsideTheAiRangeAndSleepOutsideIt()
	{
		World.Game();
		GameObject deer = World.Named("Deer");
		// Near the start the deer's behaviour tree, nav agent and animator all run; at the
		// WoodLog, outside the AI range, all three are off.
		Assert.True(deer.GetComponent<BehaviorTree>().enabled && deer.GetComponent<NavMeshAgent>().enabled && deer.GetComponent<Animator>().enabled);
		World.Do("goto WoodLog", "wait 0.1");
		Assert.False(deer.GetComponent<BehaviorTree>().enabled || deer.GetComponent<NavMeshAgent>().enabled || deer.GetComponent<Animator>().enabled);
		World.NoErrors();
	}

	[Fact]
	public void TouchingTheWoodLogFreesItForTenSeconds()
	{
		World.Game();
		Rigidbody log = World.Named("WoodLog").GetComponent<Rigidbody>();
		// The log stays non-kinematic for about 10 s after a touch: still free at 9.8 s, kinematic
		// again by 10.2 s.
		World.Do("goto WoodLog", "wait 9.8");
		Assert.False(log.isKinematic);
		World.Do("wait 0.4");
		Assert.True(log.isKinematic);
		World.NoErrors();
	}

	[Fact]
	public void TheCubWalksTheCubArea()
	{
		World.Menu();
		// hasCub is set after Menu's reset and before the level loads, so the scene spawns the
		// cub, whose WalkArea must be exactly the Cub Area.
		UserPrefs.hasCub = true;
		World.Do("press GameManager.LoadLevel 1", "wait 1.5");
		var walk = (List<GameObject>)GameObject.FindWithTag("Cub").GetComponent<BehaviorTree>().GetVariable("WalkArea").GetValue();
		Assert.Equal(new[] { World.Named("Cub Area") }, walk);
		World.NoErrors();
	}

	[Fact]
	public void TheHerdGathersEveryAgentButTheLeader()
	{
		World.Game();
		GameObject leader = World.Named("Deer");
		// Every behaviour tree under AllAnimals except the leader Deer's must appear, in the same
		// order, in both herd components' agents lists.
		var others = World.Named("AllAnimals").GetComponentsInChildren<BehaviorTree>().Where(t => t.gameObject != leader).ToList();
		Assert.Equal(others, Agents(World.Find<GroupFormation>()));
		Assert.Equal(others, Agents(World.Find<Behaviour>()));
		World.NoErrors();
	}
}
