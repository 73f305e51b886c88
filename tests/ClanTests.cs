/*
 * Checks the clan. Defeat and Join bring a wild fox to one point of health, hit it once and press
 * JoinClan, after which it is a PlayerPartner with a numbered PlayerRecord. Card names a member's
 * card on the host, whose buttons rename, remove or make that member leader. Other tests cover the
 * two-partner cap, a leader killed in a fight, and cubs born in an owned den with a vixen.
 */
using System.Linq;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

public class ClanTests
{
	// The wild fox, down to its last point of health, is hit once with Space where it stands.
	static void Defeat(string wildFox)
	{
		// The goto brings the leader beside the fox first, and the 0.1 second wait after the hit
		// lets it resolve before callers press JoinClan.
		World.Do("goto " + wildFox);
		Charactor wild = World.Named(wildFox).GetComponent<Charactor>();
		wild.setHealthPack(0);
		wild.setHealth(1f);
		World.Do("key Space", "wait 0.1");
	}

	static GameObject Join(string wildFox)
	{
		Defeat(wildFox);
		World.Do("press ControllerUi.onButtonPress JoinClan", "wait 0.2");
		return GameObject.FindGameObjectsWithTag("PlayerPartner").Last();
	}

	// The host's name for a member's card: "Player1(Clone)#n", the n-th card made.
	static string Card(GameObject member)
	{
		var cards = EngineLoop.AllObjects.Where(g => g.name == "Player1(Clone)").ToList();
		// Cards are counted in the order they appear among all objects of that name, matching the
		// host's #n numbering; with no card for the member, FindIndex gives -1 and the name ends
		// in #-1.
		return "Player1(Clone)#" + cards.FindIndex(g => g.GetComponent<PlayerHealthSystem>().StatsOf == member);
	}

	static void Partner(string prefab, string at)
	{
		// Spawns a partner prefab at a named object's position, bypassing JoinClan.
		Object.Instantiate(Resources.Load("FOXNPC/" + prefab), World.Named(at).transform.position, Quaternion.identity);
	}

	static void AssertAllTarget(GameObject leader)
	{
		foreach (GameObject partner in GameObject.FindGameObjectsWithTag("PlayerPartner"))
		{
			// Each partner's tree must point Self at the partner itself and MainPlayer at the
			// leader, and the Stag's PlayerTarget must be that same leader.
			BehaviorTree ai = partner.GetComponent<Controller>().PartnerAI;
			Assert.Same(partner, ai.GetVariable("Self").GetValue());
			Assert.Same(leader, ai.GetVariable("MainPlayer").GetValue());
		}
		Assert.Same(leader, World.Named("Stag").GetComponent<BehaviorTree>().GetVariable("PlayerTarget").GetValue());
	}

	static void OwnDenWithVixen()
	{
		// Owning the den directly and placing a female partner in it is the state in which the
		// Mate button is expected to show.
		World.Named("DenArea2").GetComponent<DenScript>().OwnDen = true;
		Partner("FoxFemalePartner", "DenArea2");
	}

	[Fact]
	public void JoinClanAtADefeatedFoxAddsANamedSavedPartnerWhoCanLead()
	{
		World.Game();
		GameObject leader = World.Fox;
		GameObject partner = Join("Fox");
		Assert.Contains(partner.name, Constants.Lion_Names);
		// Record 2 starts with Fox and digits, then the drawn name and M; record 1 stays the
		// leader's.
		Assert.Matches("^Fox\\d+\\|" + partner.name + "\\|M\\|", (string)UserPrefs.PlayerRecord["2"]);
		Assert.Contains("2+Fox", PreviewLabs.PlayerPrefs.GetString("PlayerRecord"));
		World.Do("press " + Card(partner) + "/PlayerHealthSystem.ChangeName Reynard");
		Assert.Equal("Reynard", partner.GetComponent<Controller>().Name);
		Assert.Equal("Reynard", partner.name);
		World.Do("press " + Card(partner) + "/PlayerHealthSystem.OnButtonPress");
		Assert.Same(partner, World.Fox);
		Assert.Equal("PlayerPartner", leader.tag);
		World.NoErrors();
	}

	[Fact]
	public void ARemovedPartnerLeavesTheSaveAndTheRecordsKeepTheirNumbers()
	{
		World.Game();
		GameObject first = Join("Fox"), second = Join("Fox (1)");
		World.Do("press " + Card(first) + "/PlayerHealthSystem.RemoveFromClan");
		// With the first member gone the keys are still 1 and 2, and record 2 now belongs to the
		// second member.
		Assert.Equal(new[] { "1", "2" }, UserPrefs.PlayerRecord.Keys.Cast<string>().OrderBy(k => k));
		Assert.StartsWith(second.GetComponent<Controller>().DataKey + "|", (string)UserPrefs.PlayerRecord["2"]);
		World.Game(false);
		Assert.Equal(new[] { second.name }, GameObject.FindGameObjectsWithTag("PlayerPartner").Select(p => p.name));
		World.NoErrors();
	}

	[Fact]
	public void ARejoinedPartnerIsSavedUnderItsOwnNameBesideTheLeader()
	{
		World.Game();
		string leader = ((string)UserPrefs.PlayerRecord["1"]).Split('|')[0];
		GameObject partner = Join("Fox");
		// Once removed, the partner is left behind by walking to StagArea, then the leader walks
		// back to it and joins it again.
		World.Do("press " + Card(partner) + "/PlayerHealthSystem.RemoveFromClan", "goto StagArea", "goto " + partner.name, "wait 0.1", "press ControllerUi.onButtonPress JoinClan", "wait 0.1");
		Assert.Equal("PlayerPartner", partner.tag);
		Assert.StartsWith(partner.name, partner.GetComponent<Controller>().DataKey);
		World.Game(false);
		Assert.StartsWith(leader + "|Fennec|M|", (string)UserPrefs.PlayerRecord["1"]);
		Assert.Equal(new[] { partner.name }, GameObject.FindGameObjectsWithTag("PlayerPartner").Select(p => p.name));
		World.NoErrors();
	}

	[Fact]
	public void PartnersFromWildFoxesOfOneNameKeepRecordsOfTheirOwn()
	{
		World.Game();
		Defeat("Fox");
		World.Do("wait 4.1");
		// The same dice for both joins, so only the key's own form keeps the two apart.
		Random.InitState(1);
		World.Do("press ControllerUi.onButtonPress JoinClan", "wait 0.2");
		Defeat("Fox");
		Random.InitState(1);
		World.Do("press ControllerUi.onButtonPress JoinClan", "wait 0.2");
		// One record for the leader and one for each join: 3 in all.
		Assert.Equal(3, UserPrefs.PlayerRecord.Count);
		World.NoErrors();
	}

	[Fact]
	public void JoinClanIsNotOfferedAtTheCapOfTwoPartners()
	{
		World.Game();
		Partner("FoxMalePartner", "PlayerStart");
		Join("Fox");
		Defeat("Fox (1)");
		// Defeated while two partners are already in the clan, Fox (1) takes the JoinClan tag but
		// its button stays hidden, and pressing it anyway adds nobody.
		Assert.Equal("JoinClan", World.Named("Fox (1)").tag);
		Assert.False(World.Named("JoinClan").activeSelf);
		World.Do("press ControllerUi.onButtonPress JoinClan");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("PlayerPartner").Length);
		World.NoErrors();
	}

	[Fact]
	public void SwitchingTheLeaderRetargetsPartnersAndEnemies()
	{
		World.Game();
		Join("Fox");
		GameObject second = Join("Fox (1)");
		World.Do("press " + Card(second) + "/PlayerHealthSystem.OnButtonPress");
		AssertAllTarget(second);
		World.NoErrors();
	}

	[Fact]
	public void LeaderKilledInAFightHandsTheLeadToAPartnerAndComesBackAfter15Seconds()
	{
		World.Game();
		Controller leader = World.Fox.GetComponent<Controller>();
		GameObject partner = Join("Fox");
		// At 1 point of health a single Stag attack kills the leader, and the lead passes to the
		// partner at once.
		leader.setHealth(1f);
		World.Named("Stag").GetComponent<Charactor>().Attack();
		World.Do("wait 0.1");
		Assert.True(leader.IsDeath);
		Assert.Same(partner, World.Fox);
		// After 15 seconds the old leader lives again but as a partner; the lead stays where it
		// went.
		World.Do("wait 15");
		Assert.False(leader.IsDeath);
		Assert.Equal("PlayerPartner", leader.tag);
		Assert.Same(partner, World.Fox);
		World.NoErrors();
	}

	[Fact]
	public void MatingInAnOwnedDenWithAVixenBringsACubToGrabAndCarry()
	{
		World.Game();
		OwnDenWithVixen();
		World.Do("goto DenArea2");
		Assert.True(World.Named("Mate").activeSelf);
		World.Do("press ControllerUi.onButtonPress Mate");
		GameObject cub = GameObject.FindWithTag("Cub");
		// Mating stores hasCub and the Mate quest at once, and the Grab button shows after 3.5
		// seconds.
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("hasCub"));
		Assert.Contains("Mate,True", UserPrefs.QuestData);
		World.Do("wait 3.5");
		Assert.True(World.Named("Grab").activeSelf);
		// Each Grab press, given 1.1 seconds, toggles between carrying the cub at the leader's
		// GrabPoint and dropping it with no parent.
		World.Do("press ControllerUi.onButtonPress Grab", "wait 1.1");
		Assert.Same(World.Fox.GetComponent<Controller>().GrabPoint, cub.transform.parent);
		World.Do("press ControllerUi.onButtonPress Grab", "wait 1.1");
		Assert.Null(cub.transform.parent);
		World.NoErrors();
	}

	[Fact]
	public void TheOnlyCubComesBackInItsAreaAfterARestart()
	{
		World.Game();
		OwnDenWithVixen();
		// Mating a second time, after leaving and returning, must still leave one cub.
		World.Do("goto DenArea2", "press ControllerUi.onButtonPress Mate", "wait 3.5", "goto StagArea", "goto DenArea2", "press ControllerUi.onButtonPress Mate", "wait 3.5");
		Assert.Single(GameObject.FindGameObjectsWithTag("Cub"));
		World.Game(false);
		GameObject cub = GameObject.FindWithTag("Cub");
		Assert.Equal(World.Named("Cub Area").transform.position, cub.transform.position);
		Assert.Same(World.Named("Cub Area"), ((SharedGameObjectList)cub.GetComponent<BehaviorTree>().GetVariable("WalkArea")).Value[0]);
		World.NoErrors();
	}
}
