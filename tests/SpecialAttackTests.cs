/*
 * Covers the Power and Electric special attacks: their charge counts in UserPrefs, the screen
 * markers tagged "Target", slowed time during the pounce or dash, quest flags in QuestData, and
 * the lock buttons. Those buttons are opened by buying with gems or by pickups. GameWithCharges
 * sets the charges in the menu scene before the level loads, so the gameplay scene starts with
 * them. Markers counts tagged objects, so the zero checks rely on markers being destroyed when an
 * attack ends or is cancelled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class SpecialAttackTests
{
	/// <summary>
	/// The charges are set after World.Menu resets the statics and before the gameplay scene loads,
	/// so the reset cannot wipe them.
	/// </summary>
	static void GameWithCharges(int power, int electric)
	{
		World.Menu();
		UserPrefs.PowerAttack = power;
		UserPrefs.ElectricAttack = electric;
		World.Do("press GameManager.LoadLevel 1", "wait 1.5");
	}

	static int Markers() { return GameObject.FindGameObjectsWithTag("Target").Length; }

	/// <summary>
	/// A button counts as locked only when it is non-interactable and its "lock" child is active;
	/// either alone is not enough.
	/// </summary>
	static bool Locked(string button)
	{
		GameObject b = World.Named(button);
		return !b.GetComponent<Button>().interactable && b.transform.FindChild("lock").gameObject.activeSelf;
	}

	[Fact]
	public void PowerAttackMarksTheEnemyAndPouncesOnItInSlowTime()
	{
		World.Game();
		Charactor stag = World.Named("Stag").GetComponent<Charactor>();
		World.Do("goto Stag");
		// Moves the fox 2 units off the stag, so the final position check shows the pounce really
		// carried it onto the target.
		World.Fox.transform.position += new Vector3(2f, 0f, 0f);
		World.Do("press ControllerUi.onButtonPress PowerAttack");
		Assert.Equal(1, UserPrefs.PowerAttack);
		Assert.Equal(3, Markers());
		World.Do("wait 0.3");
		// 0.3 s after the press, the pounce has slowed time to 1%.
		Assert.Equal(0.01f, Time.timeScale);
		// Setting health to 60 and expecting 5 afterwards shows that the marker press deals 55.
		stag.setHealth(60f);
		World.Do("press PowerAttackTarget(Clone)/PowerAttackTarget.ButtonPress");
		Assert.Equal(5f, stag.getHealth());
		World.Do("wait 5");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(stag.transform.position, World.Fox.transform.position);
		// Once the pounce ends, the camera must follow the fox's FollowTarget child again.
		Assert.Same(World.Fox.transform.FindChild("FollowTarget"), Camera.main.GetComponent<SmoothFollow>().target);
		Assert.Equal(0, Markers());
		Assert.Contains("PowerAttack,True", UserPrefs.QuestData);
		World.NoErrors();
	}

	[Fact]
	public void ElectricAttackMarksEnemiesInRangeAndDashesToKillTheChosenOne()
	{
		World.Game();
		for (int i = 0; i < 8; i++)
			Object.Instantiate(Resources.Load("FOXNPC/Deer"), new Vector3(30f, 0f, 10f * i), Quaternion.identity);
		World.Do("press ControllerUi.onButtonPress ElectricAttack");
		Assert.Equal(10, Markers());
		// A second press while markers are up clears them instead of attacking; a third press
		// marks again.
		World.Do("press ControllerUi.onButtonPress ElectricAttack");
		Assert.Equal(0, Markers());
		World.Do("press ControllerUi.onButtonPress ElectricAttack");
		// The chosen target is read before the dash because its marker object is destroyed when
		// the dash ends.
		Transform target = World.Named("ElectricTarget(Clone)").GetComponent<ElectricAttakMarkTarget>().Target;
		World.Do("press ElectricTarget(Clone)/ElectricAttakMarkTarget.setFinalTarget");
		Assert.Equal(1, UserPrefs.ElectricAttack);
		Assert.Equal(0, Markers());
		World.Do("wait 5");
		Assert.Equal("Dead", target.tag);
		// The fox ends within 9 units of the killed target, which shows the dash moved it there.
		Assert.True(Vector3.Distance(target.position, World.Fox.transform.position) < 9f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("ElectricAttack,True", UserPrefs.QuestData);
		World.NoErrors();
	}

	[Fact]
	public void MarkersAndTheDashFindEnemiesInATurnedGroup()
	{
		World.Game();
		// Turning the parent group by 90° checks that enemy positions are taken in world space,
		// not relative to the group.
		World.Named("AllAnimals").transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		World.Do("goto Stag", "press ControllerUi.onButtonPress PowerAttack", "wait 0.1");
		PowerAttackTarget mark = Object.FindObjectOfType<PowerAttackTarget>();
		// The power marker must sit exactly at the screen projection of the target's
		// inSidePlacement child.
		Assert.Equal(Camera.main.WorldToScreenPoint(mark.Target.transform.FindChild(mark.inSidePlacement).position), mark.transform.position);
		// 5.5 s lets the pounce finish before the Electric attack starts.
		World.Do("wait 5.5", "press ControllerUi.onButtonPress ElectricAttack");
		Transform target = World.Named("ElectricTarget(Clone)").GetComponent<ElectricAttakMarkTarget>().Target;
		World.Do("press ElectricTarget(Clone)/ElectricAttakMarkTarget.setFinalTarget", "wait 5");
		// The dash must leave the target still parented inside the turned group.
		Assert.NotNull(target.parent);
		Assert.True(Vector3.Distance(target.position, World.Fox.transform.position) < 9f);
		World.NoErrors();
	}

	[Fact]
	public void OnePressAfterAnElectricAttackMarksTheEnemiesAgain()
	{
		GameWithCharges(0, 2);
		// With two Electric charges, the first dash uses the second marker (#2). Afterwards a
		// single press must mark enemies again rather than only clearing old markers.
		World.Do("press ControllerUi.onButtonPress ElectricAttack", "press ElectricTarget(Clone)#2/ElectricAttakMarkTarget.setFinalTarget", "wait 5");
		World.Do("press ControllerUi.onButtonPress ElectricAttack");
		Assert.NotEqual(0, Markers());
		World.NoErrors();
	}

	[Fact]
	public void LockedPowerAttackIsBoughtForFiveGems()
	{
		GameWithCharges(0, 2);
		Assert.True(Locked("PowerAttack"));
		World.Do("press ControllerUi.OnLockButtonPress PowerAttack");
		// The buy popup puts its offer text in the field named Xp.
		Assert.Equal("Buy Power Attack for 5 Gems", World.Named("Buy(Clone)").GetComponent<PopUp>().Xp.text);
		World.Do("press Buy(Clone)/PopUp.OnButtonPress Buy");
		// The 5 starting gems pay the 5-gem price exactly, leaving 0, and the Power charge count
		// becomes 1.
		Assert.Equal(0, UserPrefs.Gems);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("PowerAttack"));
		Assert.True(World.Popup("Unlocked Successfully"));
		Assert.False(Locked("PowerAttack"));
		World.NoErrors();
	}

	[Fact]
	public void BuyingWithTooFewGemsIsRefusedAndPaysNothing()
	{
		GameWithCharges(2, 0);
		// With 9 gems the Electric purchase is refused: nothing is paid, the charge stays 0 and
		// ShortOfCoins opens.
		UserPrefs.Gems = 9;
		World.Do("press ControllerUi.OnLockButtonPress ElectricAttack", "press Buy(Clone)/PopUp.OnButtonPress Buy");
		Assert.Equal(9, UserPrefs.Gems);
		Assert.Equal(0, UserPrefs.ElectricAttack);
		Assert.True(World.Popup("ShortOfCoins"));
		Assert.True(Locked("ElectricAttack"));
		World.NoErrors();
	}

	[Fact]
	public void PickupsAddAChargeAndUnlockTheirButtons()
	{
		GameWithCharges(0, 0);
		// Walking onto a pickup adds one charge, unlocks its button and flags its find quest. The
		// empty tag searches at the end show both pickups are removed.
		World.Do("goto ElectricAttackPickup");
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("ElectricAttack"));
		Assert.False(Locked("ElectricAttack"));
		Assert.Equal("Power Up", World.Named("GetPoints(Clone)").GetComponentInChildren<Text>().text);
		Assert.Contains("FindElectricAtack,True", UserPrefs.QuestData);
		World.Do("goto PowerAttackPickup");
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("PowerAttack"));
		Assert.False(Locked("PowerAttack"));
		Assert.Contains("FindPowerAtack,True", UserPrefs.QuestData);
		Assert.Empty(GameObject.FindGameObjectsWithTag("ElectricAttack"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("PowerAttack"));
		World.NoErrors();
	}

	[Fact]
	public void SpendingTheLastChargeLocksItsButton()
	{
		// One charge each, so a single use of each attack drops the count to 0 and locks the
		// button. GetInt's -1 default shows a 0 was actually saved under each key.
		GameWithCharges(1, 1);
		World.Do("goto Stag", "press ControllerUi.onButtonPress PowerAttack", "wait 5.5");
		Assert.True(Locked("PowerAttack"));
		World.Do("press ControllerUi.onButtonPress ElectricAttack", "press ElectricTarget(Clone)/ElectricAttakMarkTarget.setFinalTarget", "wait 5");
		Assert.True(Locked("ElectricAttack"));
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("PowerAttack", -1));
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("ElectricAttack", -1));
		World.NoErrors();
	}
}
