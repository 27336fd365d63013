/*
 * Drives the story scene's deck builder and allies tabs from a fresh map-1 save, checking both the
 * save and the next duel. Each test boots through BootToMapOne on a tab and clicks buttons by
 * screen path. Some tests then enter a duel at the first location, by way of the trial reminder's
 * free duel, and count the player's cards by title in the duel deck and hand. Shown reads a
 * label's Text, so count checks compare strings such as "20/20".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeckBuilderTests
{
	/// <summary>
	/// Each card row sits under this prefix, followed by the row name and then Plus, Minus or
	/// Count.
	/// </summary>
	const string List = "DeckBuilder/List/";

	/// <summary>A saved new campaign on map 1, booted to the story map with the given tab shown.</summary>
	internal static void BootToMapOne (string tab)
	{
		Harness.Fresh();
		// AllySelector.selected is static, so it is set back to -1 before each boot.
		AllySelector.selected = -1;
		Harness.WriteSave(Harness.NewCampaign(1));
		Harness.BootTo("SceneStory");
		Harness.Run(1);
		Harness.Click("Shell/Tabs/" + tab);
	}

	/// <summary>From the map tab: the first location, investigated, the trial's free duel taken, up to the player's turn.</summary>
	static void NextDuel ()
	{
		Harness.Click("Shell/Tabs/Map");
		Harness.Click("Map/Location1");
		Harness.Click("Map/Display/Investigate");
		// Cancel on the purchase reminder takes the free trial duel; the next assertion checks
		// that the duel scene opened.
		Harness.Click("Purchase/Cancel");
		Assert.Equal("SceneDuel", Harness.Scene);
		// The opening draw and setup finish before the player's first turn.
		Harness.RunUntil(() => Duel.Current != null && Duel.Current.CurrentState == "PlayerPlay", 120);
	}

	/// <summary>How many of the player's cards in the duel's deck and hand carry that title.</summary>
	static int Dealt (string title)
	{
		Duel duel = Duel.Current;
		// Only deck and hand are counted, which at the first player turn holds the whole custom
		// deck.
		return duel.Factions[Faction.Player].DuelDeck.Cards.Concat(duel.Factions[Faction.Player].Hand.Cards).Count(c => c.Title == title);
	}

	static string Shown (string path) { return ScreenPrinter.Find(path).GetComponent<Text>().text; }

	[Fact]
	public void TheTabsShowOnlyTheChosenRoot ()
	{
		BootToMapOne("Decks");
		var roots = SceneManager.Current.SceneRoots;
		Assert.True(roots["DeckBuilder"].activeSelf);
		Assert.False(roots["Map"].activeSelf);
		Assert.False(roots["Allies"].activeSelf);

		Harness.Click("Shell/Tabs/Allies");
		Assert.True(roots["Allies"].activeSelf);
		Assert.False(roots["DeckBuilder"].activeSelf);

		Harness.Click("Shell/Tabs/Map");
		Assert.True(roots["Map"].activeSelf);
		Assert.False(roots["Allies"].activeSelf);
	}

	[Fact]
	public void AnEditedTwentyCardDeckIsSavedAndDealtInTheNextDuel ()
	{
		BootToMapOne("Decks");
		Harness.Click("DeckBuilder/Index");
		// One Index click moves from the first of three decks to the second: the label reads "2/3"
		// and the save stores the zero-based index 1.
		Assert.Equal("2/3", Shown("DeckBuilder/Index"));
		Assert.Equal(1, Harness.Saved().CurrentDeckIndex);

		// Taking one Sawn-Off out and putting one Reload in keeps the total at 20 - 1 + 1 = 20, so
		// Save is accepted.
		Harness.Click(List + "SawnOff/Minus");
		Harness.Click(List + "Reload/Plus");
		Assert.Equal("20/20", Shown("DeckBuilder/Count"));
		Harness.Click("DeckBuilder/Save");
		// The edit went into customDecks[1], the deck chosen above, not deck 0.
		CardList saved = Harness.Saved().customDecks[1];
		Assert.Equal(20, saved.Count);
		Assert.Contains(saved.cards, e => e.card.EndsWith("Card_PI_Reload"));
		Assert.DoesNotContain(saved.cards, e => e.card.EndsWith("Card_PG_SawnOff"));

		NextDuel();
		// Reload is 0 in the starting deck and 1 in the collection, so exactly one is dealt.
		Assert.Equal(1, Dealt("Reload"));
		Assert.Equal(0, Dealt("Sawn-Off"));
	}

	[Fact]
	public void AChosenAllyJoinsTheNextDuel ()
	{
		BootToMapOne("Allies");
		Harness.Click("Allies/Ally2/Select");
		Assert.Equal(2, Harness.Saved().SelectedAlly);
		Assert.True(ScreenPrinter.Find("Allies/Ally2/Tick") != null);
		Assert.Null(ScreenPrinter.Find("Allies/Ally0/Tick"));

		NextDuel();
		// Selecting Ally2 puts the Police Officer pack into the duel's ally.
		Assert.Equal("Cards/Packs/Characters/PCK_SurvivorPoliceOfficer", DuelInfo.Current.ally);
		CardModel hero = Duel.Current.Factions[Faction.Player].Heroes.Cards.Single(c => c.Title == "Police Officer");
		// The ally hero stands in column 1, and its card adds one Baton to the deck.
		Assert.Equal(1, hero.CurrentSlot.column);
		Assert.Equal(1, Dealt("Baton"));
	}

	[Fact]
	public void ACardCountStaysWithinWhatIsCollected ()
	{
		BootToMapOne("Decks");
		Harness.Click(List + "Reload/Minus");
		// The deck holds the single collected Reload, so Minus gives "0/1".
		Assert.Equal("0/1", Shown(List + "Reload/Count"));
		Harness.Click(List + "Reload/Plus");
		Harness.Click(List + "Reload/Plus");
		// The second Plus is refused at the collected count, leaving "1/1" and the Plus button no
		// longer interactable.
		Assert.Equal("1/1", Shown(List + "Reload/Count"));
		Assert.False(ScreenPrinter.Find(List + "Reload/Plus").GetComponent<Button>().interactable);
	}

	[Fact]
	public void SavingIsRefusedAtNineteenAndTwentyOneCards ()
	{
		BootToMapOne("Decks");
		Harness.Click(List + "SawnOff/Minus");
		// One fewer card gives 19/20. Save is refused, so deck 0 in the save still holds 20.
		Assert.Equal("19/20", Shown("DeckBuilder/Count"));
		Harness.Click("DeckBuilder/Save");
		Assert.Equal(20, Harness.Saved().customDecks[0].Count);

		Harness.Click(List + "SawnOff/Plus");
		Harness.Click(List + "Reload/Plus");
		// Putting the Sawn-Off back gives 20, and the extra Reload gives 21. Save is refused
		// again, so no Reload reaches the save.
		Assert.Equal("21/20", Shown("DeckBuilder/Count"));
		Harness.Click("DeckBuilder/Save");
		Assert.DoesNotContain(Harness.Saved().customDecks[0].cards, e => e.card.EndsWith("Card_PI_Reload"));
	}
}
