/*
 * Checks the Evolve panel: a stat button pays gems by a price table and raises that stat up to a
 * cap, the Cost text shows the next price, and too few gems opens ShortOfCoins.
 */
using Xunit;

public class EvolveTests
{
	static string LastLine(string name) { string[] lines = World.Text(name).Split('\n'); return lines[lines.Length - 1]; }

	[Fact]
	public void EvolveButtonBuysAgilityForTheTablesGems()
	{
		World.Game();
		UserPrefs.Gems = 5;
		World.Do("press InGameMenu/GameObject.SetActive true", "press Evolve.IncreaseAgility");
		Assert.Equal(5, UserPrefs.Agility);
		Assert.Equal(5 - Constants.Agility_Cost[0], UserPrefs.Gems);
		Assert.Equal(Constants.Agility_Cost[1].ToString(), World.Text("Cost"));
		World.NoErrors();
		// A new process that loads the prefs must see the bought agility.
		World.NewProcess(false);
		UserPrefs.Load();
		Assert.Equal(5, UserPrefs.Agility);
	}

	[Fact]
	public void EvolveStopsAtNineteenAndRefusesWithTooFewGems()
	{
		World.Game();
		UserPrefs.Agility = 18;
		UserPrefs.Gems = 20;
		World.Do("press InGameMenu/GameObject.SetActive true", "press Evolve.IncreaseAgility", "press Evolve.IncreaseAgility");
		// From 18, the second press buys nothing: agility stops at 19 and only one price is paid.
		Assert.Equal(19, UserPrefs.Agility);
		Assert.Equal(20 - Constants.Agility_Cost[14], UserPrefs.Gems);
		UserPrefs.Gems = 0;
		World.Do("press Evolve.IncreaseDexterity");
		Assert.Equal(4, UserPrefs.dexterity);
		Assert.Equal(0, UserPrefs.Gems);
		Assert.True(World.Popup("ShortOfCoins"));
		World.NoErrors();
	}

	[Fact]
	public void EnergyLineIsStaminaPlusTheVitalityBonus()
	{
		World.Game();
		UserPrefs.Gems = 5;
		World.Do("press InGameMenu/GameObject.SetActive true");
		// The energy line rises from 9 to 10 with one point of vitality.
		Assert.Equal("9", LastLine("EvolveValue"));
		World.Do("press Evolve.IncreaseVitality");
		Assert.Equal("10", LastLine("EvolveValue"));
		World.NoErrors();
	}
}
