/*
 * Drives the game through World's scripted host events to check levelling and quests. It covers XP
 * gains against the level thresholds, gem payouts and saving, the rating prompt, and the kill, eat
 * and task quest lists that QuestManager exposes and stores in UserPrefs.QuestData. Some tests
 * restart through World.NewProcess(false) or World.Game(false) with the save folder kept, so what
 * they assert afterwards came back from disk.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProgressTests
{
	/// <summary>
	/// Flattens all three quest lists into strings of kind, name, count, prize and detail, then
	/// sorts them. Two snapshots can then be compared as plain sequences whatever the list order.
	/// </summary>
	static List<string> Quests()
	{
		QuestManager q = QuestManager.Instance;
		return q.KillObjects.Select(k => "kill " + k.KillObjectName + " " + k.killNumberOfObject + " " + k.Prize + " " + k.Detail)
			.Concat(q.EatObj.Select(e => "eat " + e.EatName + " " + e.EatNumber + " " + e.Prize + " " + e.Detail))
			.Concat(q.TaskObj.Select(t => "task " + t.Name + " " + t.Number + " " + t.Prize + " " + t.Detail)).OrderBy(s => s).ToList();
	}

	/// <summary>
	/// Reads a mission panel's label by the object name of a child Text; First throws if no child
	/// has that name.
	/// </summary>
	static string Mission(string mission, string child) { return World.Named(mission).GetComponentsInChildren<Text>().First(t => t.name == child).text; }

	[Fact]
	public void XpReachingTheThresholdLevelsUpPaysTwoGemsAndSaves()
	{
		World.Game();
		// 249 stays one short of the 250 threshold, so the level remains 0; the next single point
		// crosses it.
		World.Do("press LevelManager.IncreaseInXp 249", "wait 0.1");
		Assert.Equal(0, UserPrefs.CurrentLevel);
		Assert.Equal("XP : 249/250", World.Text("XpText"));
		World.Do("press LevelManager.IncreaseInXp 1", "wait 0.1");
		Assert.Equal(1, UserPrefs.CurrentLevel);
		// A fresh save starts with 5 gems, so the level-up's two gems make 7.
		Assert.Equal(7, UserPrefs.Gems);
		Assert.True(World.Popup("LevelUp"));
		Assert.Equal("Lvl : 2", World.Text("Level"));
		Assert.Equal("XP : 250/500", World.Text("XpText"));
		// 250 of the 500 needed gives the half-filled bar.
		Assert.Equal(0.5f, World.Named("XpFill").GetComponent<Image>().fillAmount);
		World.Do("press LevelUp(Clone)/PopUp.OnButtonPress OK", "wait 3");
		Assert.True(World.Popup("Enjoying"));
		World.NoErrors();
		// Restarts as a new process on the same save folder and reloads, so the level must have
		// been written to disk.
		World.NewProcess(false);
		UserPrefs.Load();
		Assert.Equal(1, UserPrefs.CurrentLevel);
	}

	[Fact]
	public void AGainPastSeveralThresholdsLevelsUpForEachAndTheLastLevelStillTakesXp()
	{
		World.Game();
		World.Do("press LevelManager.IncreaseInXp 260", "press LevelManager.GivePoints", "wait 0.1");
		Assert.Equal(3, UserPrefs.CurrentLevel);
		// Three levels at two gems each on top of the starting 5 give 11.
		Assert.Equal(11, UserPrefs.Gems);
		Assert.Equal("XP : 1260/1500", World.Text("XpText"));
		// This gain runs past every remaining threshold. The last index of
		// XpRequiredToCompleteLevel is the cap, and XP keeps adding up past its 200000 target
		// (301265) without another level.
		World.Do("press LevelManager.IncreaseInXp 300000", "press LevelManager.IncreaseInXp 5", "wait 0.1");
		Assert.Equal(Constants.XpRequiredToCompleteLevel.Length - 1, UserPrefs.CurrentLevel);
		Assert.Equal("XP : 301265/200000", World.Text("XpText"));
		World.NoErrors();
	}

	[Fact]
	public void ARatedPlayerIsNotAskedToRateOnLevelUp()
	{
		World.Game();
		UserPrefs.hasRated = true;
		World.Do("press LevelManager.IncreaseInXp 250", "wait 0.1", "press LevelUp(Clone)/PopUp.OnButtonPress OK", "wait 3");
		Assert.Equal(1, UserPrefs.CurrentLevel);
		Assert.False(World.Popup("Enjoying"));
		World.NoErrors();
	}

	[Fact]
	public void FinishingTheFrontKillQuestPaysAGemItsXpPrizeAndShowsTheNextQuest()
	{
		World.Game();
		World.Do("press QuestManager.KillQuestCheck Deer", "press QuestManager.KillQuestCheck Deer");
		Assert.Equal(6, UserPrefs.Gems);
		// The front kill quest, Deer with a 200 prize, is now marked done in the comma-separated
		// save string.
		Assert.StartsWith("+kill,0,Deer,True,200,", UserPrefs.QuestData);
		// The completion popup and its XP prize only come after a delay, so the test waits before
		// checking them.
		World.Do("wait 4");
		Assert.True(World.Popup("Quest Complete"));
		Assert.Equal("200", World.Named("Quest Complete(Clone)").GetComponentInChildren<Text>().text);
		Assert.Equal(200f, UserPrefs.CurrentLevelXP);
		World.Do("press Quest Complete(Clone)/PopUp.OnButtonPress OK");
		Assert.Equal(1f, World.Named("Controlls").GetComponent<CanvasGroup>().alpha);
		World.Do("press InGameMenu/GameObject.SetActive true");
		Assert.Equal("Hunt 2 Rabbits", Mission("Mission2", "Discription"));
		Assert.Equal("200 XP", Mission("Mission2", "Prize"));
		Assert.Equal("2", Mission("Mission2", "Number"));
		World.NoErrors();
	}

	[Fact]
	public void OnlyTheFrontQuestCountsAndTheSavedStringReadsBackTheRemainingQuests()
	{
		World.Game();
		List<string> start = Quests();
		// The Rabbit kill and Meat eat arrive while Deer is the front quest and must not count;
		// only the two Deer kills finish a quest.
		World.Do("press QuestManager.KillQuestCheck Rabbit", "press QuestManager.EatQuestCheck Meat", "press QuestManager.KillQuestCheck Deer", "press QuestManager.KillQuestCheck Deer");
		World.NoErrors();
		// Reboots on the kept save, so the quest lists are rebuilt from the saved string and must
		// equal the start minus the finished Deer quest.
		World.Game(false);
		Assert.Equal(start.Where(q => !q.StartsWith("kill Deer ")), Quests());
		World.NoErrors();
	}
}
