using Xunit;

public class EvolveTests
{
	[Fact]
	public void EvolveButtonBuysAgilityForTheTablesGems()
	{
		World.Game();
		UserPrefs.Gems = 5;
		World.Do("press InGameMenu/GameObject.SetActive true", "press Evolve.IncreaseAgility");
		Assert.Equal(5, UserPrefs.Agility);
		Assert.Equal(5 - Constants.Agility_Cost[0], UserPrefs.Gems);
		Assert.Equal(Constants.Agility_Cost[1].ToString(), World.Text("Cost"));
		World.NewProcess(false);
		UserPrefs.Load();
		Assert.Equal(5, UserPrefs.Agility);
		World.NoErrors();
	}
}
