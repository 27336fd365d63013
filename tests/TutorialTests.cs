/*
 * Plays map 0's tutorials the way a player does, starting from a save written with a given number
 * of locations won. Helpers click through captions (Until), turn the hand to a card by title,
 * shoot, and end turns. Random seeds set before Investigate fix the cards drawn. The tests check
 * what a win or a forfeit leaves in the save, how scripted rolls hand over to normal ones, the map
 * walkthrough, and the route from map 0 to map 1.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	/// <summary>Boots into SceneStory on map 0 with this many tutorial locations won.</summary>
	internal static void OnMapZero (int won)
	{
		Harness.Fresh();
		CampaignInfo state = Harness.NewCampaign(0);
		state.mapProgress = won;
		// Map 0 has four locations. The first won of them are marked, to match mapProgress.
		state.mapLocationCompletion = new BitArray(4);
		for (int i = 0; i < won; i++) state.mapLocationCompletion[i] = true;
		Harness.WriteSave(state);
		Harness.BootTo("SceneStory");
		Harness.Run(1);
	}

	/// <summary>Goes through the captions (Continue when shown) until the screen shows that line
	/// (a path, or "path: text").</summary>
	internal static void Until (string line, float seconds = 120)
	{
		// Each step either clicks Continue or runs one second, so seconds is roughly a limit in
		// seconds.
		for (float t = 0; t < seconds && !Shows(line); t += 1) {
			if (ScreenPrinter.Find("Tutorial/Continue") != null) Harness.Click("Tutorial/Continue");
			else Harness.Run(1);
		}
		Assert.True(Shows(line), "no " + line + "\n" + ScreenPrinter.Print());
	}

	static bool Shows (string line)
	{
		// The leading space means a match must start a path: " Controls/Hand" does not match
		// "Scroll/Controls/Hand".
		return ScreenPrinter.Print().Contains(" " + line);
	}

	/// <summary>Opens the hand and turns it to the card with that title, then picks it.</summary>
	internal static void PickFromHand (string title)
	{
		Harness.Click("Controls/Hand");
		ScrollController scroll = ScrollController.Current;
		// FindIndex returns -1 if no card has that title; then the loop ends after 8 clicks and
		// the card being shown is picked.
		int want = System.Array.FindIndex(scroll.Models, m => m.Title == title);
		for (int i = 0; i < 8 && scroll.ModelIndex != want; i++) {
			// Left raises the index, as the browse test in SlipTests shows going from 0 to 1.
			Harness.Click(scroll.ModelIndex < want ? "Scroll/Root/Left" : "Scroll/Root/Right");
			Harness.Run(2);
		}
		Harness.Click("Scroll/Root/Blocker");
	}

	/// <summary>Ends the turn, keeps the hand (Cancel) if asked to discard, and waits for the next turn.</summary>
	static void EndTurn ()
	{
		Harness.Click("Controls/EndTurn");
		if (Duel.Current.CurrentState == "PlayerDiscard") Harness.Click("Controls/Cancel");
		Until("Controls/EndTurn");
	}

	static void UntilState (string state)
	{
		Harness.RunUntil(() => Duel.Current != null && Duel.Current.CurrentState == state, 60);
	}

	/// <summary>Once the gun can be chosen: the gun, then the zombie.</summary>
	static void Shoot (string gun, string zombie)
	{
		// The selection marker appearing means the gun can be chosen.
		Until("Table/" + gun + "/selectionMarker");
		Harness.Click("Table/" + gun);
		Harness.Click("Table/" + zombie);
	}

	/// <summary>Into a tutorial duel from map 0 (its location the first playable one).</summary>
	internal static void Investigate (int location)
	{
		Harness.Click("Map/Location" + location);
		Harness.Click("Map/Display/Investigate");
		Harness.RunUntil(() => ScreenPrinter.Find("Draw/Root/Blocker") != null);
	}

	[Fact]
	public void TheBasicTutorialDrivenToAWinMarksItsLocationAndSaves ()
	{
		OnMapZero(0);
		// The seed gives a hand that holds the cards picked by title below.
		UnityEngine.Random.InitState(1);
		Investigate(1);
		Assert.Equal("SceneTutorialBasic", Harness.Scene);
		Harness.Click("Draw/Root/Blocker");
		Until("Controls/Hand");
		PickFromHand("Hunting Rifle");
		Harness.Click("Table/PlayerDeploy0");
		Until("Controls/Hand");
		PickFromHand("Hollow Points");
		Harness.Click("Table/PlayerDeploy0");
		Until("Controls/EndTurn");
		Harness.Click("Controls/EndTurn");
		Until("Controls/Cancel");
		// The tutorial asks for a discard here; Cancel keeps the hand.
		Harness.Click("Controls/Cancel");
		Until("Tutorial/Caption31");
		Shoot("PlayerDeploy0", "EnemyDeploy0");
		Until("Controls/Hand");
		PickFromHand("Beretta 92");
		Harness.Click("Table/PlayerDeploy1");
		Until("Controls/EndTurn");
		Harness.Click("Controls/EndTurn");
		Shoot("PlayerDeploy1", "EnemyDeploy0");
		// The tutorial's script finishes here, but the duel continues until the last Shambler is
		// shot.
		Assert.True(Tutorial.Current.IsComplete);
		Harness.Click("Controls/EndTurn");
		Until("Table/EnemyDeploy0: Shambler");
		Shoot("PlayerDeploy1", "EnemyDeploy0");
		Harness.RunUntil(() => Harness.Scene == "SceneStory");
		Harness.Run(2);
		// A win raises progress to 1, marks location 0 in the save and leaves no DuelInfo behind.
		Assert.Equal(1, Harness.Campaign.mapProgress);
		Assert.True(Harness.Saved().mapLocationCompletion[0]);
		Assert.Equal(1, Harness.Saved().mapProgress);
		Assert.Null(DuelInfo.Current);
	}

	[Fact]
	public void ALostTutorialDuelLeavesNoDuelInfoSoTheNextWinMarksItsOwnLocation ()
	{
		OnMapZero(1);
		UnityEngine.Random.InitState(2);
		Investigate(2);
		Harness.Click("Draw/Root/Blocker");
		Until("Controls/Options");
		Harness.Click("Controls/Options");
		Harness.Click("TurnOptions/Forfeit");
		Harness.RunUntil(() => Harness.Scene == "SceneStory");
		Harness.Run(2);
		// A forfeit removes the DuelInfo and leaves progress at 1 with location 1 unmarked.
		Assert.Null(DuelInfo.Current);
		Assert.Equal(1, Harness.Saved().mapProgress);
		Assert.False(Harness.Campaign.mapLocationCompletion[1]);

		Investigate(2);
		// The new attempt gets a new DuelInfo for index 1 with no outcome carried over from the
		// loss.
		Assert.Equal(DuelOutcome.None, DuelInfo.Current.Outcome);
		Assert.Equal(1, DuelInfo.Current.location.index);
		Harness.Click("Draw/Root/Blocker");
		Until("Tutorial/Caption10");
		Harness.Run(1);
		Harness.Click("Tutorial/Continue");
		PickFromHand("Hunting Rifle");
		Harness.Click("Table/PlayerDeploy0");
		Harness.Run(2);
		PickFromHand("Beretta 92");
		Harness.Click("Table/PlayerDeploy1");
		Harness.Run(2);
		EndTurn();
		Shoot("PlayerDeploy0", "EnemyDeploy0");
		Harness.Run(3);
		EndTurn();
		Shoot("PlayerDeploy1", "EnemyDeploy0");
		Harness.RunUntil(() => Harness.Scene == "SceneStory");
		Harness.Run(2);
		CampaignInfo saved = Harness.Saved();
		// Only the location that was won is added, and index 2 stays unmarked.
		Assert.Equal(2, saved.mapProgress);
		Assert.True(saved.mapLocationCompletion[0] && saved.mapLocationCompletion[1]);
		Assert.False(saved.mapLocationCompletion[2]);
	}

	[Fact]
	public void ScriptedRollsAndDrawCountsGiveWayToNormalOnes ()
	{
		OnMapZero(3);
		Investigate(4);
		UntilState("PlayerPlay");
		// The first two draws were the script's: the zombies 2, the player 5.
		Assert.Equal(2, Duel.Current.Factions[Faction.Enemy].Hand.Count);
		Assert.Equal(5, Duel.Current.Factions[Faction.Player].Hand.Count);
		DuelTutorial tutorial = DuelTutorial.CurrentCast;
		// The tutorial itself still returns its scripted values, a draw of 5 and rolls of 6.
		Assert.Equal(5, tutorial.GetDrawCount());
		Assert.Equal(new[] { 6, 6, 6 }, new[] { tutorial.GetDiceRoll(), tutorial.GetDiceRoll(), tutorial.GetDiceRoll() });
		// The duel's rolls now follow Random.Range(1, 7): with the same seed set again, the eight
		// rolls must match the ones recorded.
		UnityEngine.Random.InitState(5);
		int[] fair = new int[8];
		for (int i = 0; i < fair.Length; i++) fair[i] = UnityEngine.Random.Range(1, 7);
		UnityEngine.Random.InitState(5);
		for (int i = 0; i < fair.Length; i++) Assert.Equal(fair[i], Duel.Current.GetDiceRoll());
	}

	[Fact]
	public void TheMapWalkthroughRunsWhileNoLocationIsWon ()
	{
		OnMapZero(0);
		Harness.Run(3);
		Assert.Contains("Map/Tutorial/Caption0/Text: Welcome to the city map.", ScreenPrinter.Print());
		// Focus is on Continue, so each Submit moves the walkthrough on.
		Assert.Equal("Map/Tutorial/Continue", ScreenPrinter.Path(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject));
		string seen = "";
		for (int i = 0; i < 30 && !Tutorial.Current.IsComplete; i++) {
			Harness.Press("Submit");
			seen += ScreenPrinter.Print();
		}
		Assert.True(Tutorial.Current == null || Tutorial.Current.IsComplete);
		Assert.Contains("Red pins are still locked.", seen);
		Assert.Contains("Win them all to complete the map.", seen);
		Assert.DoesNotContain("Map/Tutorial/", ScreenPrinter.Print());
	}

	[Fact]
	public void CompletingMapZeroArrivesOnMapOneWithItSaved ()
	{
		OnMapZero(4);
		Harness.Click("Map/Complete/Button");
		Assert.Equal("Seq_Comic00_End", Harness.Scene);
		Harness.Click("Comic/Controls/Skip");
		Assert.Equal("SceneAllyReward", Harness.Scene);
		Harness.Run(1);
		Assert.Contains("Ally/Controls/Name: Fire Fighter", ScreenPrinter.Print());

		Harness.Click("Ally/Controls/Ally");
		// Opening the ally's card blanks the controls and hides OK until the popup is dismissed.
		Assert.Equal("blank", SceneManager.Current.CurrentUIState);
		Assert.Null(ScreenPrinter.Find("Ally/Controls/OK"));
		Harness.Click("Popup/Root/Blocker");
		Assert.Equal("controls", SceneManager.Current.CurrentUIState);

		Harness.Click("Ally/Controls/Deck");
		// The ally's deck browser shows 4 cards.
		Assert.Equal(4, ScrollController.Current.Models.Length);
		Harness.Press("Cancel");
		Assert.Equal("controls", SceneManager.Current.CurrentUIState);

		// OK moves on to the next ally. Cancel then leaves for map 1's intro comic and clears
		// AllyRewardInfo.
		Harness.Click("Ally/Controls/OK");
		Assert.Contains("Ally/Controls/Name: Police Officer", ScreenPrinter.Print());
		Harness.Press("Cancel");
		Assert.Equal("Seq_Comic01_Intro", Harness.Scene);
		Assert.Null(AllyRewardInfo.Current);
		Harness.Click("Comic/Controls/Skip");
		Assert.Equal("SceneStory", Harness.Scene);
		Harness.Run(2);
		// Map 1 starts with progress 0, the save holds the new map index, and the Decks tab is now
		// offered.
		Assert.Equal(1, Harness.Campaign.mapIndex);
		Assert.Equal(0, Harness.Campaign.mapProgress);
		Assert.Equal(1, Harness.Saved().mapIndex);
		Assert.NotNull(Map.Current);
		Assert.Contains("Shell/Tabs/Decks: Decks", ScreenPrinter.Print());
	}
}
