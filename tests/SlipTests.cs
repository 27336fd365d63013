/*
 * Covers several problems found in play, each driven through the same input a player uses: a card
 * browser that kept its old position, pin toggles after a tab switch, locked tutorial pins, focus
 * after the map walkthrough, and a tutorial discard. Setup comes from TutorialTests and
 * DeckBuilderTests.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Slips seen in play (issue 14), each driven as the player does.
/// </summary>
public class SlipTests
{
	/// <summary>A new campaign's map 0, its walkthrough gone through with Submit.</summary>
	static void AfterWalkthrough ()
	{
		TutorialTests.OnMapZero(0);
		Harness.Run(3);
		// Submit is pressed up to 30 times. The tutorial may be gone afterwards instead of marked
		// complete, which is why the check below accepts either.
		for (int i = 0; i < 30 && !Tutorial.Current.IsComplete; i++) Harness.Press("Submit");
		Assert.True(Tutorial.Current == null || Tutorial.Current.IsComplete);
	}

	[Fact]
	public void EachBrowseStartsAtTheFirstCardAndMovesOneCardAStep ()
	{
		DeckBuilderTests.BootToMapOne("Allies");
		Harness.Click("Allies/Ally0/Inspect");
		// Each Left click is followed by 2 seconds so the scroll finishes. After four steps the
		// index is past 1, which makes a reset to 0 visible.
		for (int i = 0; i < 4; i++) { Harness.Click("Scroll/Root/Left"); Harness.Run(2); }
		Assert.True(ScrollController.Current.ModelIndex > 1);
		Harness.Press("Cancel");
		Assert.False(ScrollController.Current.Blocking);
		Harness.Click("Allies/Ally1/Inspect");
		// A new browse starts at card 0, and one Left then moves exactly one card.
		Assert.Equal(0, ScrollController.Current.ModelIndex);
		Harness.Click("Scroll/Root/Left");
		Harness.Run(2);
		Assert.Equal(1, ScrollController.Current.ModelIndex);
	}

	[Fact]
	public void ThePinTogglesWorkOnTheMapAfterTheMenuWasOpenedOnAnotherTab ()
	{
		// The menu is opened and closed on the Decks tab first, and then the pin toggle is used on
		// the map.
		DeckBuilderTests.BootToMapOne("Decks");
		Harness.Click("Shell/Options/Button");
		Harness.Click("CampaignOptions/OK");
		Harness.Click("Shell/Tabs/Map");
		Harness.Click("Shell/Options/Button");
		bool shown = Map.Current.ShowLockedPins;
		Harness.Click("CampaignOptions/LockedPins");
		Assert.Equal(!shown, Map.Current.ShowLockedPins);
	}

	[Fact]
	public void ALockedTutorialPinOpensNothing ()
	{
		AfterWalkthrough();
		// With no location won, Location2 is locked and must not open the Investigate display.
		Harness.Click("Map/Location2");
		Assert.Null(ScreenPrinter.Find("Map/Display/Investigate"));
		Assert.Equal("SceneStory", Harness.Scene);
	}

	[Fact]
	public void AfterATutorialTheFocusIsWhereItWasBefore ()
	{
		AfterWalkthrough();
		Assert.Equal("Map/Location1", ScreenPrinter.Path(EventSystem.current.currentSelectedGameObject));
	}

	[Fact]
	public void ATutorialDiscardMovesOneCardUnderTheDeck ()
	{
		TutorialTests.OnMapZero(1);
		// Same seed and location as the lost-duel tutorial test, so the hand holds a Hunting
		// Rifle.
		UnityEngine.Random.InitState(2);
		TutorialTests.Investigate(2);
		Harness.Click("Draw/Root/Blocker");
		TutorialTests.Until("Tutorial/Caption10");
		Harness.Run(1);
		Harness.Click("Tutorial/Continue");
		TutorialTests.PickFromHand("Hunting Rifle");
		Harness.Click("Table/PlayerDeploy0");
		Harness.Run(2);
		Harness.Click("Controls/EndTurn");
		Harness.RunUntil(() => Duel.Current.CurrentState == "PlayerDiscard" && ScrollController.Current.Blocking);
		var player = Duel.Current.Factions[Faction.Player];
		int hand = player.Hand.Count, deck = player.DuelDeck.Count;
		// Clicking the shown card discards it: one card leaves the hand and goes under the deck.
		Harness.Click("Scroll/Root/Blocker");
		Assert.Equal(hand - 1, player.Hand.Count);
		Assert.Equal(deck + 1, player.DuelDeck.Count);
	}
}
