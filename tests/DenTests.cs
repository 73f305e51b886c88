/*
 * Checks dens and their food store. Peeing marks a den owned, and sleeping there moves the clock
 * forward and pays XP; Storage buttons move food between the fox, the dropped item and the den
 * stock. MeatByTheFox and StoreMeatIn spawn meat and collect it into an owned den, and Stock reads
 * the count that a food's row shows.
 */
using UnityEngine;
using Xunit;

public class DenTests
{
	// Level 3 needs 1000 XP, so the den quest's XP prize does not level the fox up and every gain stays countable.
	static void GameAtLevel3()
	{
		World.Menu();
		UserPrefs.CurrentLevel = 2;
		World.Do("press GameManager.LoadLevel 1", "wait 1.5");
	}

	static DenScript Den(string name) { return World.Named(name).GetComponent<DenScript>(); }

	static GameObject MeatByTheFox()
	{
		var meat = (GameObject)Object.Instantiate(Resources.Load("FOXNPC/Meat"), World.Fox.transform.position, Quaternion.identity);
		World.Do("wait 0.1");
		return meat;
	}

	static void StoreMeatIn(string den)
	{
		Den(den).OwnDen = true;
		MeatByTheFox();
		// Collecting goes through the StoreMeat child of the spawned meat.
		World.Do("press StoreMeat(Clone)/Storage.CollectItem");
	}

	static string Stock(string food) { return World.Named("Storage").transform.FindChild(food).GetChild(0).GetComponent<UnityEngine.UI.Text>().text; }

	[Fact]
	public void PeeMarksTheDenAndSleepRunsTimeForwardWithPartnersAsleep()
	{
		GameAtLevel3();
		Controller partner = ((GameObject)Object.Instantiate(Resources.Load("FOXNPC/FoxMalePartner"))).GetComponent<Controller>();
		World.Do("goto DenArea2", "press ControllerUi.onButtonPress Pee", "wait 3.5");
		Assert.True(Den("DenArea2").OwnDen);
		Assert.Contains("1+Pride Rocks|True_", PreviewLabs.PlayerPrefs.GetString("DenRecord"));
		Assert.Contains("Pride Rocks,True", UserPrefs.QuestData);
		// XP stands at 300 of 1000 after marking and at 400 after the sleep, both below the 1000
		// that would level up.
		Assert.Equal("XP : 300/1000", World.Text("XpText"));
		var weather = World.Find<UniStormMobileWeatherSystem_C>();
		float before = weather.startTime;
		CanvasGroup hud = World.Named("Controlls").GetComponent<CanvasGroup>();
		// Three seconds into the sleep the HUD and the partner AI are off; 6.5 seconds later both
		// are back.
		World.Do("press ControllerUi.onButtonPress Sleep", "wait 3");
		Assert.False(hud.interactable);
		Assert.False(partner.PartnerAI.enabled);
		World.Do("wait 6.5");
		// Over these 9.5 seconds the clock gains more than a tenth of a day; at the weather
		// system's default dayLength of 600 seconds, 9.5 seconds would move it only about 0.016,
		// so sleep runs the clock faster.
		Assert.True(weather.startTime - before > 0.1f);
		Assert.Equal("XP : 400/1000", World.Text("XpText"));
		Assert.True(hud.interactable);
		Assert.True(partner.PartnerAI.enabled);
		Assert.True(World.Fox.GetComponent<Controller>().isWakeUp);
		World.NoErrors();
	}

	[Fact]
	public void MarkedDenStaysOwnedInANewProcess()
	{
		World.Game();
		World.Do("goto DenArea3", "press ControllerUi.onButtonPress Pee", "wait 3.5");
		World.Game(false);
		World.Do("goto DenArea3");
		Assert.True(Den("DenArea3").OwnDen);
		// DenArea3 stays owned after the restart while DenArea2 does not, and in the owned den
		// Sleep shows while Pee hides.
		Assert.False(Den("DenArea2").OwnDen);
		Assert.True(World.Named("Sleep").activeSelf);
		Assert.False(World.Named("Pee").activeSelf);
		World.NoErrors();
	}

	[Fact]
	public void StoringFoodAddsToTheDenStockAndDroppingSpawnsItByTheFox()
	{
		World.Game();
		UserPrefs.fruits = 1;
		Den("DenArea2").OwnDen = true;
		World.Do("goto DenArea2", "press Fruit/Storage.DropItem");
		GameObject fruit = World.Named("StoreFruit(Clone)").transform.parent.gameObject;
		// The dropped fruit lands one unit ahead of the fox on z, and the stock shows 0 while it
		// lies there.
		Assert.Equal(World.Fox.transform.position + new Vector3(0f, 0f, 1f), fruit.transform.position);
		Assert.Equal(0, UserPrefs.fruits);
		Assert.Equal("0", Stock("Fruit"));
		Assert.Equal("Pride Rocks\nOwned? : YES", World.Text("DenText"));
		World.Do("press StoreFruit(Clone)/Storage.CollectItem");
		Assert.Equal(1, UserPrefs.fruits);
		Assert.Equal("1", Stock("Fruit"));
		Assert.Equal("Stored", World.Named("GetPoints(Clone)").GetComponentInChildren<UnityEngine.UI.Text>().text);
		// Collecting it back destroys the dropped object and saves fruits as 1 at once.
		Assert.True(fruit == null);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("fruits"));
		World.NoErrors();
	}

	[Fact]
	public void StoringAfterARestartInAnotherDenAddsToTheSavedSharedStock()
	{
		World.Game();
		StoreMeatIn("DenArea2");
		World.Game(false);
		StoreMeatIn("DenArea4");
		// Both stores add to one count kept in the prefs, so the second den shows 2.
		Assert.Equal(2, PreviewLabs.PlayerPrefs.GetInt("Meat"));
		World.Do("goto DenArea4");
		Assert.Equal("2", Stock("Meat"));
		World.NoErrors();
	}
}
