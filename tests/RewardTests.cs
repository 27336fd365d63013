/*
 * Recreates the state a won duel leaves (WonDuel) and then drives SceneRewards the way a player
 * does: the video offer, reward buttons with draws made predictable by a seed, the card popup and
 * the return to the story map. The pick counter on screen reads remaining over total; for example,
 * 1/1 becomes 0/2 once two picks have been granted and both used. The tests check that picks reach
 * the saved collection, that a repeated card raises the count of its existing entry, and that
 * draws follow the weights in each list.
 */
using UnityEngine;
using Xunit;

public class RewardTests
{
	const string Guns = "Cards/Lists/Rewards/CL_Guns";
	const string Melee = "Cards/Lists/Rewards/CL_Melee";
	const string FirstAid = "Cards/Lists/Rewards/CL_GeneralFirstAid";
	/// <summary>
	/// This is the card that draw 8 of 8 from CL_Guns produces, as the popup title asserted below
	/// confirms.
	/// </summary>
	const string StenGun = "Cards/GameCards/PlayerCards/Card_PG_StenGun";

	[Fact]
	public void APickLandsInTheSavedCollectionThenTheMapComesBack ()
	{
		WonDuel(1, Guns, Melee, FirstAid);
		Assert.Contains("Rewards/Reward1: Guns", ScreenPrinter.Print());
		Harness.Click("AdPrompt/Prompt/Decline");
		Harness.Run(1);
		Assert.Equal("1/1", Counter());

		int entries = Harness.Campaign.collectedCards.cards.Count;
		// The entry count is recorded before the pick, so one new entry in the save proves the
		// pick was saved.
		Pick("Rewards/Reward1", 8, 8);
		Assert.Equal("Sten Gun", PopupController.Current.Model.Title);
		Harness.Click("Popup/Root/Blocker");
		Assert.Equal("SceneStory", Harness.Scene);
		CardList saved = Harness.Saved().collectedCards;
		Assert.Equal(entries + 1, saved.cards.Count);
		Assert.Equal(1, saved.cards[saved.GetIndex(StenGun)].number);
	}

	[Fact]
	public void AcceptingTheVideoOfferAddsAPick ()
	{
		WonDuel(1, Guns, Melee, FirstAid);
		Assert.Equal("1/1", Counter());
		Harness.Click("AdPrompt/Prompt/Watch");
		// Accepting the video unblocks the prompt and grants one extra pick, which takes the
		// counter from 1/1 to 2/2.
		Assert.False(AdPromptReward.current.blocking);
		Assert.True(AdPromptReward.current.rewarded);
		Assert.Equal("2/2", Counter());
	}

	[Fact]
	public void SeveralPicksShowTheInterstitialThenTheMap ()
	{
		WonDuel(2, Guns, Melee, FirstAid);
		for (int i = 0; i < 2; i++) {
			Harness.Click("Rewards/Reward2");
			Harness.Click("Popup/Root/Blocker");
		}
		// The last popup saved the picks; the interstitial plays before the map comes back.
		Assert.Equal("SceneRewards", Harness.Scene);
		// All picks are used up, yet the scene stays on SceneRewards until the interstitial is
		// done.
		Assert.Equal("0/2", Counter());
		Assert.Equal(Harness.Campaign.collectedCards.Count, Harness.Saved().collectedCards.Count);
		Harness.RunUntil(() => Harness.Scene == "SceneStory", 5);
	}

	[Fact]
	public void TheDrawFollowsTheListWeights ()
	{
		// CL_GeneralFirstAid holds Bandages ×2 then First Aid Kit ×3.
		WonDuel(5, FirstAid, Guns, Melee);
		string[] expected = { "Bandages", "Bandages", "First Aid Kit", "First Aid Kit", "First Aid Kit" };
		for (int draw = 1; draw <= 5; draw++) {
			// The total of 5 is the weights 2 + 3, so draws 1 and 2 give Bandages and draws 3 to 5
			// give First Aid Kit.
			Pick("Rewards/Reward1", draw, 5);
			Assert.Equal(expected[draw - 1], PopupController.Current.Model.Title);
			Harness.Click("Popup/Root/Blocker");
		}
	}

	[Fact]
	public void ARepeatPickRaisesTheExistingEntry ()
	{
		WonDuel(2, Guns, Melee, FirstAid);
		CardList collected = Harness.Campaign.collectedCards;
		int entries = collected.cards.Count;
		for (int i = 0; i < 2; i++) {
			Pick("Rewards/Reward1", 8, 8);
			Harness.Click("Popup/Root/Blocker");
		}
		// Picking the same card twice adds one entry only, with its number raised to 2.
		Assert.Equal(entries + 1, collected.cards.Count);
		Assert.Equal(2, collected.cards[collected.GetIndex(StenGun)].number);
	}

	/// <summary>The state a won duel leaves: a persistent DuelInfo for a location with these
	/// reward lists and picks, then SceneRewards loaded as Duel.HandleOutcomeChange does.</summary>
	static void WonDuel (int picks, params string[] lists)
	{
		Harness.Fresh();
		Harness.WriteSave(Harness.NewCampaign(1));
		Harness.BootTo("SceneStory");
		Harness.Run(1);
		DuelInfo info = new GameObject("DuelInfo").AddComponent<DuelInfo>();
		info.location = new LocationInfo { index = 0, playerPack = "", barricadePack = "", enemyPacks = new string[0], rewards = lists, rewardCount = picks };
		info.endScene = "SceneStory";
		info.Outcome = DuelOutcome.Win;
		Application.LoadLevel("SceneRewards");
		Harness.RunUntil(() => Harness.Scene == "SceneRewards");
		Harness.Run(2);
	}

	/// <summary>Clicks the reward button with the random draw (1..total) seeded to come out as draw.</summary>
	static void Pick (string path, int draw, int total)
	{
		// Seeds are tried from 0 upwards until the first Range(1, total + 1) draw, which covers 1
		// to total, comes out as the wanted one. This only works if clicking the button makes that
		// draw first.
		int seed = 0;
		while (true) {
			Random.InitState(seed);
			if (Random.Range(1, total + 1) == draw) break;
			seed++;
		}
		// Reseeding sets the generator back, so the click repeats the draw that was found.
		Random.InitState(seed);
		Harness.Click(path);
	}

	static string Counter ()
	{
		return ScreenPrinter.Find("Rewards/Picks").GetComponent<UnityEngine.UI.Text>().text;
	}
}
