using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DuelTests
{
	/// <summary>A campaign on map 1 with that progress, booted to the map; the location is
	/// investigated and the trial reminder's free duel taken. Dice and shuffles follow the seed.</summary>
	static void EnterDuel (int location, int progress = 0, int seed = 1)
	{
		Harness.Fresh();
		CampaignInfo state = Harness.NewCampaign(1);
		state.mapProgress = progress;
		Harness.WriteSave(state);
		Harness.BootTo("SceneStory");
		Harness.Run(1);
		Harness.Click("Map/Location" + location);
		Harness.Click("Map/Display/Investigate");
		Assert.Equal("ScenePurchase", Harness.Scene);
		UnityEngine.Random.InitState(seed);
		Harness.Click("Purchase/Cancel");
		Assert.Equal("SceneDuel", Harness.Scene);
		// The location's popups show first.
		Harness.RunUntil(() => Duel != null && Duel.CurrentState == "PlayerPlay" && (!DuelManager.Instance.IsBlocking || Popups.Current.Blocking), 120);
		while (Popups.Current.Blocking) Harness.Click("Popups");
		UntilState("PlayerPlay");
	}

	static Duel Duel { get { return global::Duel.Current; } }

	static void UntilState (string state)
	{
		Harness.RunUntil(() => Duel != null && Duel.CurrentState == state && !DuelManager.Instance.IsBlocking, 120);
	}

	/// <summary>A click, then the duel's queued actions play out.</summary>
	static void Act (string path)
	{
		Harness.Click(path);
		Harness.RunUntil(() => !DuelManager.Instance.IsBlocking);
	}

	static CardModel[] Hand (Faction faction) { return Duel.Factions[faction].Hand.Cards.ToArray(); }

	/// <summary>Opens the hand (unless open), scrolls to the card with the arrow buttons and picks it.</summary>
	static void PlayFromHand (CardModel card)
	{
		if (!ScrollController.Current.Blocking) Harness.Click("Controls/Hand");
		int index = Array.IndexOf(ScrollController.Current.Models, card);
		Assert.True(index >= 0, "no such card in hand");
		for (int i = 0; i < 10 && ScrollController.Current.ModelIndex != index; i++) {
			Harness.Click(ScrollController.Current.ModelIndex < index ? "Scroll/Root/Left" : "Scroll/Root/Right");
			Harness.Run(2);
		}
		Act("Scroll/Root/Blocker");
	}

	/// <summary>The player's card with that title, moved from the deck to the hand if it isn't there.</summary>
	static CardModel ToHand (string title)
	{
		CardModel card = Hand(Faction.Player).FirstOrDefault(c => c.Title == title);
		if (card != null) return card;
		card = Duel.Factions[Faction.Player].DuelDeck.Cards.First(c => c.Title == title);
		Duel.Factions[Faction.Player].DuelDeck.Cards.Remove(card);
		Duel.Factions[Faction.Player].Hand.AddTop(card);
		return card;
	}

	static string Path (CardModel card) { return "Table/" + card.CurrentSlot.row + card.CurrentSlot.column; }

	/// <summary>Ends the turn, keeps the hand (cancels the discard) and waits for the next player turn.</summary>
	static void EndTurn ()
	{
		Harness.Click("Controls/EndTurn");
		Harness.RunUntil(() => Duel.CurrentState != "PlayerPlay" && Duel.CurrentState != "PlayerTurnEnd");
		if (Duel.CurrentState == "PlayerDiscard") Harness.Click("Controls/Cancel");
		UntilState("PlayerPlay");
	}

	[Fact]
	public void TheTrialReminderCountsFreeDuelsAndLocksAtTen ()
	{
		EnterDuel(6);
		Assert.Equal(1, PlayerPrefs.GetInt("trial_duel_count", 0));
		Assert.Null(Host.LastError);

		// The count survives a restart; a failed purchase goes back to the story.
		Harness.Restart();
		Harness.RunUntil(() => Harness.Scene == "SceneStory");
		Harness.Run(1);
		Harness.Click("Map/Location6");
		Harness.Click("Map/Display/Investigate");
		Assert.Contains("Purchase/Counter: 1/10", ScreenPrinter.Print());
		Harness.Click("Purchase/Purchase");
		Assert.Equal("SceneStory", Harness.Scene);

		PlayerPrefs.SetInt("trial_duel_count", 10);
		Harness.Run(1);
		Harness.Click("Map/Location6");
		Harness.Click("Map/Display/Investigate");
		Assert.Contains("Purchase/Counter: 10/10", ScreenPrinter.Print());
		Harness.Click("Purchase/Cancel");
		Assert.Equal("SceneStory", Harness.Scene);
		Assert.Equal(10, PlayerPrefs.GetInt("trial_duel_count", 0));
	}

	[Fact]
	public void AGunIsPlacedPaidForAndFiresThenTheZombiesTakeTheirTurn ()
	{
		EnterDuel(6);
		// Taunting makes every zombie placement roll succeed this turn.
		Harness.Click("Controls/Options");
		Harness.Click("TurnOptions/Taunt");
		Assert.Equal(5, Duel.EnemyRollModifier);
		EndTurn();
		CardModel creature = Duel.ActiveCards.First(c => c.InternalClassName == "Creature");
		int health = creature.intProperties["health"].Value;

		int ap = Duel.PlayerAP.Value;
		CardModel gun = ToHand("Beretta 92");
		PlayFromHand(gun);
		Assert.Equal("pending", SceneManager.Current.CurrentUIState);
		Act("Table/PlayerDeploy0");
		Assert.Equal(CardRow.PlayerDeploy, gun.CurrentSlot.row);
		Assert.Equal(ap - gun.intProperties["apCost"].Value, Duel.PlayerAP.Value);

		Act(Path(gun));
		Act(Path(creature));
		Assert.Equal(ap - 2 * gun.intProperties["apCost"].Value, Duel.PlayerAP.Value);
		Assert.True(creature.intProperties["health"].Value < health || !creature.CurrentSlot.IsValid);

		int turn = Duel.TurnCount;
		EndTurn();
		Assert.Equal(turn + 1, Duel.TurnCount);
		Assert.Null(Host.LastError);
	}

	/// <summary>Plays to a win: the zombies keep only their weakest creature, which they place
	/// (taunted); a Beretta is placed and shoots it until it dies.</summary>
	static void WinByPlay ()
	{
		var enemy = Duel.Factions[Faction.Enemy];
		CardModel last = enemy.Hand.Cards.Concat(enemy.DuelDeck.Cards).Where(c => c.InternalClassName == "Creature")
			.OrderBy(c => c.intProperties["health"].Value).First();
		enemy.Hand.Cards.Clear();
		enemy.DuelDeck.Cards.Clear();
		enemy.Hand.AddTop(last);
		Harness.Click("Controls/Options");
		Harness.Click("TurnOptions/Taunt");
		EndTurn();
		Assert.True(last.CurrentSlot.IsValid);

		CardModel gun = ToHand("Beretta 92");
		PlayFromHand(gun);
		Act("Table/PlayerDeploy0");
		for (int shots = 0; shots < 3 && last.CurrentSlot.IsValid; shots++) {
			Act(Path(gun));
			Act(Path(last));
		}
		Harness.RunUntil(() => Harness.Scene != "SceneDuel");
	}

	[Fact]
	public void AWinAndALossGoToTheirScenesAndTheMapCountsTheWin ()
	{
		// A story location without rewards: back to the map, which marks it and saves.
		EnterDuel(4, progress: 3);
		WinByPlay();
		Assert.Equal("SceneStory", Harness.Scene);
		Harness.Run(1);
		Assert.Equal(4, Map.Current.Progress);
		Assert.True(Map.Current.locations[3].completed);
		Assert.Equal(4, Harness.Saved().mapProgress);
		Assert.True(Harness.Saved().mapLocationCompletion[3]);
		Assert.Contains("Map/Complete/Button", ScreenPrinter.Print());
		Assert.Null(DuelInfo.Current);
		Assert.Null(Host.LastError);

		// A location with rewards goes to the rewards.
		EnterDuel(1);
		WinByPlay();
		Assert.Equal("SceneRewards", Harness.Scene);

		// A forfeit loses: back to the map, nothing won.
		EnterDuel(1);
		Harness.Click("Controls/Options");
		Harness.Click("TurnOptions/Forfeit");
		Assert.Equal("SceneStory", Harness.Scene);
		Harness.Run(1);
		Assert.Equal(0, Harness.Saved().mapProgress);
		Assert.False(Map.Current.locations[0].completed);
		Assert.Null(Host.LastError);
	}

	[Fact]
	public void APlayerCardIsValidWithTheAPForItAndATargetOrInTheDiscard ()
	{
		EnterDuel(6);
		CardModel gun = ToHand("Beretta 92"), mod = ToHand("Hollow Points"), bandages = ToHand("Bandages");
		Duel.PlayerAP.Value = 1;
		Assert.True(Duel.IsPlayerCardValid(gun));
		// An untargeted card must be usable: bandages only when hurt.
		Assert.False(Duel.IsPlayerCardValid(bandages));
		Duel.PlayerHealth.Value = 45;
		Assert.True(Duel.IsPlayerCardValid(bandages));
		// A gun mod with no gun on the table has nothing to target.
		Assert.False(Duel.IsPlayerCardValid(mod));
		Duel.PlayerAP.Value = 0;
		Assert.False(Duel.IsPlayerCardValid(gun));

		Harness.Click("Controls/EndTurn");
		Assert.Equal("PlayerDiscard", Duel.CurrentState);
		Assert.Contains("Duel/DiscardCaption/Text", ScreenPrinter.Print());
		Assert.True(Duel.IsPlayerCardValid(gun));
		Assert.True(Duel.IsPlayerCardValid(mod));
		// The discard puts the chosen card at the bottom of the deck.
		PlayFromHand(mod);
		Assert.Same(mod, Duel.Factions[Faction.Player].DuelDeck.PeekBottom());
		Assert.DoesNotContain(mod, Hand(Faction.Player));
	}

	[Fact]
	public void TheDuelIsLostAtNoHealthFirstThenWonWithoutZombiesAndLostWithoutWeapons ()
	{
		EnterDuel(6);
		Assert.Equal(DuelOutcome.None, Duel.CheckConditions());
		var enemy = Duel.Factions[Faction.Enemy];
		CardModel creature = enemy.Hand.Cards.First(c => c.IsImportant);
		enemy.Hand.Cards.Clear();
		enemy.DuelDeck.Cards.Clear();
		Assert.Equal(DuelOutcome.Win, Duel.CheckConditions());
		Duel.PlayerHealth.Value = 0;
		Assert.Equal(DuelOutcome.Lose, Duel.CheckConditions());

		Duel.PlayerHealth.Value = 50;
		enemy.Hand.AddTop(creature);
		Duel.Factions[Faction.Player].Hand.Cards.Clear();
		Duel.Factions[Faction.Player].DuelDeck.Cards.Clear();
		Assert.Equal(DuelOutcome.Lose, Duel.CheckConditions());
	}

	/// <summary>The zombies' hand holds only that card for their next placement.</summary>
	static void OnlyInZombieHand (CardModel card)
	{
		var enemy = Duel.Factions[Faction.Enemy];
		foreach (CardModel c in enemy.Hand.Cards.ToArray()) enemy.DuelDeck.AddBottom(c);
		enemy.Hand.Cards.Clear();
		enemy.DuelDeck.Cards.Remove(card);
		enemy.Hand.AddTop(card);
	}

	[Fact]
	public void AZombieIsPlacedWhenTheRollPlusTheModifierReachesItsCost ()
	{
		EnterDuel(6);
		CardModel creature = Duel.Factions[Faction.Enemy].Hand.Cards.First(c => c.InternalClassName == "Creature");
		OnlyInZombieHand(creature);
		creature.intProperties["rollCost"].Value = 7;
		EndTurn();
		Assert.False(creature.CurrentSlot.IsValid);
		Assert.Contains(creature, Hand(Faction.Enemy));

		OnlyInZombieHand(creature);
		creature.intProperties["rollCost"].Value = 6;
		Harness.Click("Controls/Options");
		Harness.Click("TurnOptions/Taunt");
		EndTurn();
		Assert.Equal(CardRow.EnemyDeploy, creature.CurrentSlot.row);
		Assert.Equal(0, Duel.EnemyRollModifier);
	}

	[Fact]
	public void AFightTakesArmourOffTheAttackUnlessItPiercesAndADeathFreesTheSlot ()
	{
		EnterDuel(6);
		CardModel creature = Duel.Factions[Faction.Enemy].Hand.Cards.First(c => c.InternalClassName == "Creature");
		OnlyInZombieHand(creature);
		Harness.Click("Controls/Options");
		Harness.Click("TurnOptions/Taunt");
		EndTurn();
		CardSlot slot = creature.CurrentSlot;
		creature.intProperties["armour"].Value = 2;
		creature.intProperties["health"].Value = 10;

		Fight fight = new Fight(ToHand("Beretta 92"), creature);
		Assert.Equal(1, fight.Damage);
		fight.Resolve();
		Assert.Equal(9, creature.intProperties["health"].Value);
		Assert.False(fight.Deadly);

		fight = new Fight(ToHand("Hunting Rifle"), creature);
		Assert.True(fight.IgnoreArmour);
		Assert.Equal(5, fight.Damage);
		fight.Resolve();
		Assert.Equal(4, creature.intProperties["health"].Value);

		fight = new Fight(ToHand("Hunting Rifle"), creature);
		fight.Resolve();
		Assert.True(fight.Deadly);
		Harness.RunUntil(() => !DuelManager.Instance.IsBlocking);
		Assert.False(creature.CurrentSlot.IsValid);
		Assert.Contains(creature, Duel.Factions[Faction.Enemy].Graveyard.Cards);
		Assert.Equal("Null", Duel.ActiveCards.First(c => c.CurrentSlot == slot).InternalClassName);
	}

	[Fact]
	public void ADrawScrollsToItsLastCardAndNoFurther ()
	{
		EnterDuel(6);
		// Three cards leave the hand, so the next turn draws three.
		foreach (CardModel card in Hand(Faction.Player).Take(3)) Duel.RemoveCardsFromHand(card, Faction.Player);
		Harness.Click("Controls/EndTurn");
		if (Duel.CurrentState == "PlayerDiscard") Harness.Click("Controls/Cancel");
		int longest = 0;
		Harness.RunUntil(() => {
			DrawController draw = DrawController.Current;
			if (draw.Models != null) {
				Assert.InRange(draw.ModelIndex, -1, draw.Models.Length - 1);
				longest = Math.Max(longest, draw.Models.Length);
			}
			return Duel.CurrentState == "PlayerPlay";
		}, 120);
		Assert.True(longest > 1);
	}
}
