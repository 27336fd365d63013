/*
 * Walks the end of map 1. BootOnCompleteMapOne, which each test calls first, writes a save with
 * four locations won, boots to the story map and checks that its complete marker shows. Clicking
 * the marker opens the campaign purchase screen. Without StoreStandIn.Paid, both Purchase and
 * Cancel return to an unchanged map 1. Once paid, the game restarts through SceneStartup, and the
 * marker then leads through the end comic, two ally rewards and the next comic onto map 2, which
 * is saved.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class CampaignEndTests
{
	/// <summary>Boots into SceneStory on map 1 with its four key locations won: the complete marker shows.</summary>
	static void BootOnCompleteMapOne ()
	{
		Harness.Fresh();
		CampaignInfo state = Harness.NewCampaign(1);
		// Only the first four of the six location bits are won, and mapProgress agrees at 4.
		state.mapLocationCompletion = new BitArray(new[] { true, true, true, true, false, false });
		state.mapProgress = 4;
		Harness.WriteSave(state);
		Harness.BootTo("SceneStory");
		Harness.Run(1);
		Assert.Contains("Map/Complete/Button", ScreenPrinter.Print());
	}

	[Fact]
	public void UnpaidTheCampaignReminderIsLockedAndTheMapStays ()
	{
		BootOnCompleteMapOne();
		Harness.Click("Map/Complete/Button");
		Assert.Equal("ScenePurchase", Harness.Scene);
		string screen = ScreenPrinter.Print();
		Assert.Contains("Purchase/Campaign", screen);
		// The campaign reminder shows no trial counter, and the trial_duel_count check at the end
		// shows that leaving this screen started no free duel.
		Assert.DoesNotContain("Purchase/Counter", screen);

		Harness.Click("Purchase/Purchase");
		Assert.Equal("SceneStory", Harness.Scene);
		// The failed purchase left the story map, so the marker is clicked again to test Cancel as
		// well.
		Harness.Click("Map/Complete/Button");
		Harness.Click("Purchase/Cancel");
		Assert.Equal("SceneStory", Harness.Scene);
		Assert.Equal("Downtown", Map.Current.title);
		Assert.Equal(1, Harness.Campaign.mapIndex);
		Assert.Equal(4, Harness.Campaign.mapProgress);
		Assert.Equal(1, Harness.Saved().mapIndex);
		Assert.Equal(0, PlayerPrefs.GetInt("trial_duel_count", 0));
	}

	[Fact]
	public void PaidCompletingMapOneArrivesOnMapTwo ()
	{
		BootOnCompleteMapOne();
		Harness.Click("Map/Complete/Button");
		// Paid is set only after the screen opens, so just this Purchase click succeeds, and it
		// restarts through SceneStartup.
		StoreStandIn.Paid = true;
		Harness.Click("Purchase/Purchase");
		Assert.Equal("SceneStartup", Harness.Scene);
		Harness.RunUntil(() => Harness.Scene == "SceneStory");
		Harness.Run(1);
		// The restart alone does not move maps; the marker has to be clicked again.
		Assert.Equal("Downtown", Map.Current.title);

		Harness.Click("Map/Complete/Button");
		Assert.Equal("Seq_Comic01_End", Harness.Scene);
		Assert.Equal(2, Harness.Campaign.mapIndex);
		Assert.Equal(0, Harness.Campaign.mapProgress);
		// The campaign is already on map 2 with progress 0 before the comics end, and the two
		// allies are queued in the order the reward screen shows them.
		Assert.Equal(new[] { "Cards/Packs/Characters/PCK_SurvivorMedic", "Cards/Packs/Characters/PCK_SurvivorHeavyWeapons" }, AllyRewardInfo.Current.allies);
		Harness.Click("Comic/Controls/Skip");
		Assert.Equal("SceneAllyReward", Harness.Scene);
		Harness.Run(1);
		Assert.Contains("Ally/Controls/Name: Medic", ScreenPrinter.Print());
		Harness.Click("Ally/Controls/OK");
		Assert.Contains("Ally/Controls/Name: Heavy Weapons", ScreenPrinter.Print());
		Harness.Click("Ally/Controls/OK");
		Assert.Equal("Seq_Comic02_Intro", Harness.Scene);
		Harness.Click("Comic/Controls/Skip");
		Assert.Equal("SceneStory", Harness.Scene);
		Harness.Run(1);

		Assert.Equal("The Docks", Map.Current.title);
		// The save on disk shows map 2 only after the closing comic has been skipped.
		Assert.Equal(2, Harness.Saved().mapIndex);
		Assert.Equal(0, Harness.Saved().mapProgress);
		Assert.Null(Host.LastError);
	}
}
