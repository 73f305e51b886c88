/*
 * Exercises the fox's survival loop: moving from the virtual axes, sprinting on stamina, slowing
 * in sneak and water, and hunger and thirst draining. It also covers death and revive, and the
 * attack, eat and drink actions with their XP, gem and quest effects. The helpers read components
 * off World.Fox, the object tagged "Player", so after the lead passes to a partner they point at
 * the new leader. The waits are set just past each action's timing, so the timings are part of
 * what is checked.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests
{
	static PlayerStatsSystem Stats() { return World.Fox.GetComponent<PlayerStatsSystem>(); }
	static Controller Fox() { return World.Fox.GetComponent<Controller>(); }
	static Charactor Animal(string name) { return World.Named(name).GetComponent<Charactor>(); }
	static float Fill(string button) { return World.Named(button).transform.FindChild("FillAmount").GetComponent<Image>().fillAmount; }

	/// <summary>
	/// Holds the vertical axis for the given time and returns the straight-line distance covered;
	/// axis -1 walks backward.
	/// </summary>
	static float Walk(float seconds, int axis = 1)
	{
		Vector3 from = World.Fox.transform.position;
		World.Do("axis Vertical " + axis, "wait " + seconds, "axis Vertical 0");
		return Vector3.Distance(from, World.Fox.transform.position);
	}

	/// <summary>
	/// Makes the scene's second fox join the clan, then returns whatever object carries the
	/// "PlayerPartner" tag after a short wait.
	/// </summary>
	static GameObject Partner()
	{
		World.Named("Fox (1)").GetComponent<Charactor>().JoinClan();
		World.Do("wait 0.1");
		return GameObject.FindWithTag("PlayerPartner");
	}

	/// <summary>
	/// Each Space press is followed by 1.1 s so every press lands as a separate attack.
	/// </summary>
	static void Hit(int times)
	{
		for (int i = 0; i < times; i++)
			World.Do("key Space", "wait 1.1");
	}

	[Fact]
	public void JoystickMovesAndTurnsSprintDrainsStaminaSneakAndWaterSlowAndIdleRests()
	{
		World.Game();
		// Forward covers about 4 units in a second, while backward covers only about half a unit.
		Assert.InRange(Walk(1f), 3.8f, 4f);
		Assert.InRange(Walk(1f, -1), 0.45f, 0.55f);
		World.Do("axis Horizontal 1", "wait 1", "axis Horizontal 0");
		// One second of full right turn reaches roughly 70°.
		Assert.InRange(World.Fox.transform.eulerAngles.y, 69f, 72f);
		// Stamina is set low so the sprint can be seen draining it and then running out.
		Stats().CurrentSpeedStamina = 1f;
		World.Do("press ControllerUi.onButtonPress Sprint");
		Assert.InRange(Walk(0.5f), 3.8f, 4.2f);
		Assert.True(Stats().CurrentSpeedStamina < 1f);
		// Further sprinting uses up the stamina, which ends the sprint; a second of rest then
		// refills it above 1.
		Walk(1.5f);
		Assert.False(World.Fox.GetComponent<PlayerCollisionSystem>().isSprint);
		World.Do("wait 1");
		Assert.True(Stats().CurrentSpeedStamina > 1f);
		World.Do("goto SneakArea", "press ControllerUi.onButtonPress Sneak");
		// Sneaking and water each halve the walk to about 2 units per second.
		Assert.InRange(Walk(1f), 1.8f, 2f);
		World.Do("goto Water");
		Assert.InRange(Walk(1f), 1.8f, 2f);
		World.Do("goto PlayerStart", "wait 10.1");
		Assert.True(Fox().isResting);
		World.NoErrors();
	}

	[Fact]
	public void TimeDrainsHungerAndThirstAndStarvingKillsTheFox()
	{
		World.Game();
		PlayerStatsSystem stats = Stats();
		float hunger = stats.CurrentHunger, thirst = stats.CurrentThirst;
		World.Do("wait 8.2");
		// Over 8.2 s hunger drops about 0.1 and thirst about 0.2, so thirst drains twice as fast.
		Assert.InRange(hunger - stats.CurrentHunger, 0.09f, 0.11f);
		Assert.InRange(thirst - stats.CurrentThirst, 0.19f, 0.21f);
		stats.CurrentHunger = 0.4f;
		World.Do("wait 0.1");
		Assert.True(World.Named("HungerBar").GetComponent<Animator>().enabled);
		// With 0.005 hunger left, the drain reaches zero within a second. That kills the fox and
		// opens Revive with a 15 s countdown.
		stats.CurrentHunger = 0.005f;
		World.Do("wait 1");
		Assert.True(stats.GetComponent<Controller>().IsDeath);
		Assert.True(stats.GetComponent<Animator>().GetBool("Death"));
		Assert.True(World.Popup("Revive"));
		Assert.Equal("15", World.Text("DeathTimer"));
		World.NoErrors();
	}

	[Fact]
	public void AttackingTheDeerHurtsItByDexterityUntilItDiesAndRespawns()
	{
		World.Game();
		// At dexterity 6, one hit leaves the deer's health near 1 and its bar near 0.2, and three
		// more hits kill it.
		UserPrefs.dexterity = 6;
		Charactor deer = Animal("Deer");
		World.Do("goto Deer", "key Space");
		Assert.Equal(1f, deer.getHealth(), 1);
		Assert.InRange(UserPrefs.CurrentLevelXP, 3f, 6f);
		Assert.Equal(0.2f, World.Named("Fill").GetComponent<Image>().fillAmount, 1);
		World.Do("wait 1.1");
		Hit(3);
		Assert.Equal("Dead", deer.tag);
		Assert.InRange(UserPrefs.CurrentLevelXP, 62f, 74f);
		// The kill counts once toward the first kill quest.
		Assert.Equal(1, QuestManager.Instance.KillObjects[0].killNumberOfObject);
		World.Do("wait 4");
		// After 4 s exactly one live Deer tagged Enemy exists, so the respawn replaced the dead
		// one rather than adding another.
		Assert.Single(EngineLoop.AllObjects, g => g.name == "Deer" && g.CompareTag("Enemy"));
		World.NoErrors();
	}

	[Fact]
	public void HoldingEatAtTheBodyTakesBitesThatFeedAndEndTheBody()
	{
		World.Game();
		// At dexterity 8 two hits kill the deer and leave a body to eat.
		UserPrefs.dexterity = 8;
		World.Do("goto Deer");
		Hit(2);
		Stats().CurrentHunger = 5f;
		float xp = UserPrefs.CurrentLevelXP;
		World.Do("button Eat down", "wait 0.7");
		// Halfway through the hold, the Eat button's bar is part-filled; the bite only lands when
		// the hold completes.
		Assert.InRange(Fill("Eat"), 0.3f, 0.7f);
		World.Do("wait 1", "button Eat up");
		// One bite raises hunger from 5 to about 14 and pays 25 XP.
		Assert.Equal(14f, Stats().CurrentHunger, 0);
		Assert.Equal(xp + 25f, UserPrefs.CurrentLevelXP);
		int gems = UserPrefs.Gems;
		GameObject body = World.Named("Deer");
		// The second bite finishes the body: the Deer object is destroyed, two gems are paid and
		// the Deer eat quest is removed.
		World.Do("button Eat down", "wait 1.7", "button Eat up");
		// Assert.False uses Unity's object-to-bool conversion, which is false once the object is
		// destroyed.
		Assert.False(body);
		Assert.Equal(gems + 2, UserPrefs.Gems);
		Assert.DoesNotContain(QuestManager.Instance.EatObj, q => q.EatName == "Deer");
		World.NoErrors();
	}

	[Fact]
	public void EatingAFruitOfTheSceneCountsTheFruitQuest()
	{
		World.Game();
		// Completing the Deer eat quest first moves the Fruit quest to the front, since only the
		// front quest counts. Two full bites of the scene's fruit then finish it.
		World.Do("press QuestManager.EatQuestCheck Deer", "goto Fruit", "button Eat down", "wait 1.7", "button Eat up", "button Eat down", "wait 1.7", "button Eat up");
		Assert.Contains("Eat,0,Fruit,True", UserPrefs.QuestData);
		World.NoErrors();
	}

	[Fact]
	public void HoldingDrinkInTheWaterQuenchesThirstAndCountsTheWaterTask()
	{
		World.Game();
		Stats().CurrentThirst = 5f;
		float xp = UserPrefs.CurrentLevelXP;
		// One full drink raises thirst from 5 to about 14, pays 25 XP and counts the Water task
		// once.
		World.Do("goto Water", "button Drink down", "wait 1.7", "button Drink up");
		Assert.Equal(14f, Stats().CurrentThirst, 0);
		Assert.Equal(xp + 25f, UserPrefs.CurrentLevelXP);
		Assert.Equal(1, QuestManager.Instance.TaskObj.First(t => t.Name == "Water").Number);
		World.Do("button Drink down", "wait 1.7", "button Drink up");
		// The second drink adds only 2 XP, against 25 for the first.
		Assert.Equal(xp + 27f, UserPrefs.CurrentLevelXP);
		World.NoErrors();
	}

	[Fact]
	public void HungerDrainsDoubleWhileThirstIsLowAndThirstWhileStaminaIsLow()
	{
		World.Game();
		PlayerStatsSystem stats = Stats();
		// Low thirst and low stamina each roughly double a drain. Over 3 s hunger falls about 0.07
		// instead of 0.037, and thirst about 0.15 instead of 0.073.
		stats.CurrentThirst = 5f;
		stats.CurrentSpeedStamina = 1f;
		float hunger = stats.CurrentHunger;
		World.Do("wait 3");
		Assert.InRange(hunger - stats.CurrentHunger, 0.055f, 0.085f);
		Assert.InRange(5f - stats.CurrentThirst, 0.135f, 0.165f);
		World.NoErrors();
	}

	[Fact]
	public void ALevelUpGivesTheFoxAndItsPartnerTheNewLevelsDrainRates()
	{
		World.Game();
		PlayerStatsSystem fox = Stats(), partner = Partner().GetComponent<PlayerStatsSystem>();
		// After GivePoints raises the level, both the fox and the partner use the new level's
		// slower drains. Over 8.2 s that is about 0.04 hunger and 0.065 thirst, against 0.1 and
		// 0.2 at the start.
		World.Do("press LevelManager.GivePoints");
		float hunger = fox.CurrentHunger, thirst = partner.CurrentThirst;
		World.Do("wait 8.2");
		Assert.InRange(hunger - fox.CurrentHunger, 0.035f, 0.045f);
		Assert.InRange(thirst - partner.CurrentThirst, 0.055f, 0.075f);
		World.NoErrors();
	}

	[Fact]
	public void AStarvedLeaderHandsTheLeadToAPartnerInsteadOfOpeningRevive()
	{
		World.Game();
		GameObject partner = Partner();
		Stats().CurrentHunger = 0.005f;
		World.Do("wait 1");
		// Starving the leader moves the "Player" tag to the partner, so World.Fox now returns the
		// partner's object.
		Assert.Same(partner, World.Fox);
		Assert.False(World.Popup("Revive"));
		World.NoErrors();
	}

	[Fact]
	public void AStarvedPartnerDiesWithoutOpeningReviveWhileTheLeaderLives()
	{
		World.Game();
		GameObject partner = Partner();
		partner.GetComponent<PlayerStatsSystem>().CurrentHunger = 0.005f;
		World.Do("wait 1");
		Assert.True(partner.GetComponent<Controller>().IsDeath);
		Assert.False(World.Popup("Revive"));
		Assert.Equal(1f, World.Named("Controlls").GetComponent<CanvasGroup>().alpha);
		// The HUD stays up and the selection panel still shows the living leader's full health.
		Assert.Equal(1f, World.Find<PlayerSelectionSystem>().Health.fillAmount);
		World.NoErrors();
	}

	[Fact]
	public void AnAnimalDiesAfterItsHealthPacksAndPaysTheKillXpOnce()
	{
		World.Game();
		UserPrefs.dexterity = 8;
		Charactor fox = Animal("Fox");
		// Two quick hits use up the fox's health packs without killing it. The third hit turns it
		// into a JoinClan animal and pays the kill XP.
		World.Do("goto Fox", "key Space", "wait 0.5", "key Space");
		Assert.Equal(0, fox.getHealthPack());
		Assert.False(fox.IsDeath);
		World.Do("wait 0.6", "key Space");
		Assert.Equal("JoinClan", fox.tag);
		float xp = UserPrefs.CurrentLevelXP;
		Assert.InRange(xp, 56f, 62f);
		World.Do("wait 1.1", "key Space", "wait 1.1");
		// A further hit pays nothing more, so the kill XP is paid only once.
		Assert.Equal(xp, UserPrefs.CurrentLevelXP);
		World.NoErrors();
	}

	[Fact]
	public void LettingGoOfEatBeforeTheBarFillsTakesNoBite()
	{
		World.Game();
		UserPrefs.dexterity = 8;
		World.Do("goto Deer");
		Hit(2);
		// Letting go after 1 s, short of a full hold, resets the bar to 0 and leaves the body's
		// DeadPack at 2.
		World.Do("button Eat down", "wait 1", "button Eat up", "wait 1");
		Assert.Equal(0f, Fill("Eat"));
		Assert.Equal(2, Animal("Deer").DeadPack);
		World.NoErrors();
	}
}
