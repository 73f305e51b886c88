/*
 * Checks settings, the shop, ads, revive, rating and fur colour. Tests open panels with press
 * commands, and purchases and ads answer through test hooks: GoogleIAB.Approve makes the next
 * purchase paid and Advertisement.SetReady makes an ad finish. Popups are checked with
 * World.Popup, and saved values through UserPrefs or the PreviewLabs store.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static void Starve()
	{
		// Hunger this low runs out within the 1.5 second wait, leaving the fox dead with the
		// Revive popup open.
		World.Fox.GetComponent<PlayerStatsSystem>().CurrentHunger = 0.005f;
		World.Do("wait 1.5");
	}

	/// <summary>
	/// A bar counts as lit at alpha 1, so the lit count follows the volume: 19 after one step up,
	/// 17 after one step down.
	/// </summary>
	static int LitBars(string row) { return World.Named(row).GetComponent<VolumeSetting>().AllBars.Count(b => b.alpha == 1f); }

	static Color Fur() { return World.Fox.transform.Find("Red Fox").GetComponentInChildren<SkinnedMeshRenderer>().material.color; }

	[Fact]
	public void SettingsFollowTheSavedFlagsTheVolumeButtonsAndTheQualityAsked()
	{
		World.Menu();
		// Set on the menu before the level loads; the shadow and blood assertions show the level
		// picked them up.
		UserPrefs.isShadow = true;
		UserPrefs.isBlood = false;
		World.Do("press GameManager.LoadLevel 1", "wait 1.5", "press InGameMenu/GameObject.SetActive true", "press Settings/VolumeSetting.IncreaseInVolume");
		Assert.Equal(19, UserPrefs.GameVolume);
		Assert.Equal(19, LitBars("Settings"));
		Assert.True(World.Find<UniStormMobileWeatherSystem_C>().shadowsDuringDay);
		Assert.False(QualitySetting.Instance.Blood);
		World.Find<QualitySetting>().GameQuality = QualitySetting.Quality.Medium;
		World.Do("press QualitySetting.setQuality");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		World.NoErrors();
	}

	[Fact]
	public void LoweringTheVolumeDarkensOneBar()
	{
		World.Game();
		World.Do("press InGameMenu/GameObject.SetActive true", "press Settings/VolumeSetting.DescreaseInVolume");
		Assert.Equal(17, UserPrefs.GameVolume);
		Assert.Equal(17, LitBars("Settings"));
		World.NoErrors();
	}

	[Fact]
	public void AHitSpillsNoBloodWhenBloodIsOff()
	{
		World.Menu();
		UserPrefs.isBlood = false;
		// Two Space hits at the deer, 1.1 seconds apart, must lower a health bar without spawning
		// any Blood or bloodSpread object.
		World.Do("press GameManager.LoadLevel 1", "wait 1.5", "goto Deer", "key Space", "wait 1.1", "key Space", "wait 0.5");
		Assert.True(World.Find<HealthSystem>().HealthBarFillImage.fillAmount < 1f);
		Assert.DoesNotContain(EngineLoop.AllObjects, g => g.name == "Blood(Clone)" || g.name == "bloodSpread(Clone)");
		World.NoErrors();
	}

	[Fact]
	public void ApprovedPurchaseAndWatchedAdAddGemsWithTheirPopups()
	{
		World.Game();
		// Approve makes the next purchase of this package paid, and SetReady makes the rewarded
		// video finish.
		Prime31.GoogleIAB.Approve(Constants.PACKAGE_1);
		Advertisement.SetReady("rewardedVideoZone", ShowResult.Finished);
		World.Do("press InGameMenu/GameObject.SetActive true", "press ShopPanel/GameObject.SetActive true", "press Store.OnButtonPress item1", "wait 0.1");
		// From the 5 gems a new game holds, the pack brings the total to 20 and the video to 23;
		// the purchase is consumed and logged as a business event of 99 in Gems.
		Assert.Equal(20, UserPrefs.Gems);
		Assert.True(World.Popup("InappPurchase Successfully"));
		Assert.Contains(Constants.PACKAGE_1, Prime31.GoogleIAB.Consumed);
		Assert.Contains(GameAnalyticsSDK.GameAnalytics.Events, e => e.StartsWith("Business GemPack:" + Constants.PACKAGE_1 + " 99 Gems"));
		World.Do("press Store.OnButtonPress freegems", "wait 0.1");
		Assert.Equal(23, UserPrefs.Gems);
		Assert.True(World.Popup("Video Successfully"));
		Assert.Equal("Total: 23", World.Text("TotalGems"));
		World.NoErrors();
	}

	[Fact]
	public void UnpaidPurchaseAndFreeGemsWithoutAnAdGiveNothing()
	{
		World.Game();
		// With no approval and no ready ad, the purchase answers unpaid and freegems opens
		// VideoNotAvailable, leaving the gems at 5.
		World.Do("press InGameMenu/GameObject.SetActive true", "press ShopPanel/GameObject.SetActive true", "press Store.OnButtonPress item1", "press Store.OnButtonPress freegems", "wait 0.1");
		Assert.Equal(5, UserPrefs.Gems);
		Assert.False(World.Popup("InappPurchase Successfully"));
		Assert.True(World.Popup("VideoNotAvailable"));
		World.NoErrors();
	}

	[Fact]
	public void WatchedVideoRevivesTheStarvedFox()
	{
		World.Game();
		GameObject fox = World.Fox;
		Starve();
		Assert.True(World.Popup("Revive"));
		Advertisement.SetReady("rewardedVideoZone", ShowResult.Finished);
		// Watching the video revives the same fox object instead of making a new one, and brings
		// back the HUD and the animal sound.
		World.Do("press Revive(Clone)/PopUp.OnButtonPress WatchVideo", "wait 0.1");
		Assert.False(World.Popup("Revive"));
		Assert.Same(fox, World.Fox);
		Assert.False(fox.GetComponent<Controller>().IsDeath);
		Assert.Equal(1f, World.Named("Controlls").GetComponent<CanvasGroup>().alpha);
		Assert.False(SoundManager.Instance.AnimalSource.mute);
		World.NoErrors();
	}

	[Fact]
	public void WithoutAnAdWatchVideoOpensVideoNotAvailableAndTheFoxStaysDead()
	{
		World.Game();
		GameObject fox = World.Fox;
		Starve();
		World.Do("press Revive(Clone)/PopUp.OnButtonPress WatchVideo", "wait 0.1");
		Assert.True(World.Popup("VideoNotAvailable"));
		Assert.True(fox.GetComponent<Controller>().IsDeath);
		World.NoErrors();
	}

	[Fact]
	public void ARevivedFoxGetsNoSecondRevivePopup()
	{
		World.Game();
		Starve();
		Advertisement.SetReady("rewardedVideoZone", ShowResult.Finished);
		World.Do("press Revive(Clone)/PopUp.OnButtonPress WatchVideo", "wait 5");
		Assert.False(World.Popup("Revive"));
		World.NoErrors();
	}

	[Fact]
	public void PopupButtonsOpenRateUsAndTheShopAndCloseBackToTheHud()
	{
		World.Game();
		Object.Instantiate(Resources.Load("UI/Enjoying"));
		// Yes on Enjoying opens RateUs, and Later closes it with the HUD back at full alpha.
		World.Do("wait 0.1", "press Enjoying(Clone)/PopUp.OnButtonPress Yes", "wait 0.1");
		Assert.True(World.Popup("RateUs"));
		World.Do("press RateUs(Clone)/PopUp.OnButtonPress Later", "wait 0.1");
		Assert.False(World.Popup("RateUs"));
		Assert.Equal(1f, World.Named("Controlls").GetComponent<CanvasGroup>().alpha);
		UserPrefs.PowerAttack = 0;
		// With PowerAttack locked, its lock button opens Buy, whose BuyGems closes it and shows
		// the shop with MenuPanel hidden; Escape and then the menu button bring MenuPanel back and
		// hide the shop.
		World.Do("press ControllerUi.OnLockButtonPress PowerAttack", "wait 0.1", "press Buy(Clone)/PopUp.OnButtonPress BuyGems", "wait 0.1");
		Assert.False(World.Popup("Buy"));
		Assert.True(World.Named("ShopPanel").activeInHierarchy);
		Assert.False(World.Named("MenuPanel").activeSelf);
		World.Do("key Escape", "press InGameMenu/GameObject.SetActive true");
		Assert.True(World.Named("MenuPanel").activeInHierarchy);
		Assert.False(World.Named("ShopPanel").activeSelf);
		World.NoErrors();
	}

	[Fact]
	public void RatingLightsTheStarsThenSavesTheRatedFlag()
	{
		World.Game();
		Object.Instantiate(Resources.Load("UI/RateUs"));
		World.Do("wait 0.1", "press RateUs(Clone)/RateUs.SetStar 4");
		// SetStar 4 lights the first four of five stars; 2.1 seconds later the popup closes after
		// opening one URL, and hasRated is saved.
		Assert.Equal(new[] { true, true, true, true, false }, World.Find<RateUs>().Stars.Select(s => s.transform.GetChild(0).gameObject.activeSelf));
		World.Do("wait 2.1");
		Assert.False(World.Popup("RateUs"));
		Assert.Single(Application.openedURLs);
		World.NoErrors();
		World.NewProcess(false);
		UserPrefs.Load();
		Assert.True(UserPrefs.hasRated);
	}

	[Fact]
	public void FurColourCostsFiveGemsIsSavedAndResetsAndGenderSetsScale()
	{
		World.Game();
		World.Do("press InGameMenu/GameObject.SetActive true");
		World.Do("press ColorPicker.set_color FF0000");
		Assert.Equal(Color.red, World.Named("Preview").GetComponent<Image>().color);
		World.Do("press ColorPicker.Apply");
		// Applying red takes 5 gems from 5 and saves FF0000 as the last field of the player
		// record.
		Assert.Equal(0, UserPrefs.Gems);
		Assert.EndsWith("|FF0000_", PreviewLabs.PlayerPrefs.GetString("PlayerRecord"));
		World.Game(false);
		Assert.Equal(Color.red, Fur());
		// ResetColor brings the fur back to white, and SendGender false makes the fox female at a
		// scale of one.
		World.Do("press InGameMenu/GameObject.SetActive true", "press ColorPicker.ResetColor", "press ColorPicker.SendGender false");
		Assert.Equal(Color.white, Fur());
		Assert.True(World.Fox.GetComponent<Controller>().isFemale);
		Assert.Equal(Vector3.one, World.Fox.transform.localScale);
		World.NoErrors();
	}

	[Fact]
	public void FurColourWithTooFewGemsOpensShortOfCoinsAndPaysNothing()
	{
		World.Game();
		UserPrefs.Gems = 4;
		// With 4 gems, below the price, Apply pays nothing and both the fur and the preview go
		// back to white; a later save still records FFFFFF.
		World.Do("press InGameMenu/GameObject.SetActive true", "press ColorPicker.set_color FF0000", "press ColorPicker.Apply", "wait 0.1");
		Assert.Equal(4, UserPrefs.Gems);
		Assert.Equal(Color.white, Fur());
		Assert.Equal(Color.white, World.Named("Preview").GetComponent<Image>().color);
		World.Do("press GameManager.SaveAllData");
		Assert.EndsWith("|FFFFFF_", PreviewLabs.PlayerPrefs.GetString("PlayerRecord"));
		Assert.True(World.Popup("ShortOfCoins"));
		Assert.False(World.Popup("Purchase Successfully"));
		World.NoErrors();
	}
}
