/*
 * Each fact starts a fresh duel with LoadDuel, then brings cards onto the table with Place for
 * zombies and Play for player cards. Both helpers call Settle, which steps the engine's frames
 * until the duel stops blocking and fails if the host recorded an error. Assertions then read card
 * stats, traits, children, slots and graveyards. All helpers work on the global Duel.Current and
 * DuelManager.Instance, so LoadDuel must come first in each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules of the card traits and the play state (issue 11). Each test loads a duel, waits for the
/// player's first turn, and brings cards onto the table through the game's own placement: a
/// zombie targets its first placement slot as the zombies' placement does after a won roll, a
/// player card is chosen from the hand and then its target, as a click does.
/// </summary>
public class TraitTests
{
	// Leader (BoostNeighbours)

	[Fact]
	public void ALeaderGivesItsNeighbourTheBoostItDefines ()
	{
		LoadDuel();
		CardModel shambler = Place("Card_EC_Shambler");
		CardModel leader = Place("Card_EC_PackLeader");
		// OnTurnEnd is called directly, so the leader applies its boost without a whole turn being
		// played; each expected value is the shambler's base value plus the boost of three.
		leader.OnTurnEnd();
		Assert.Equal(2 + 3, shambler.intProperties["attack"].Value);
		Assert.Equal(3 + 3, shambler.intProperties["health"].Value);
	}

	[Fact]
	public void ALeaderInTheBarricadeRowBoostsZombiesNotThePlayersBarricade ()
	{
		LoadDuel();
		CardModel shambler = Place("Card_EC_Shambler");
		CardModel leader = Place("Card_EC_PackLeader");
		// Both overkill a barricade and take its place.
		DuelManager.Instance.DuelAction_Replace(shambler, At(CardRow.Barricades, 2));
		DuelManager.Instance.DuelAction_Replace(leader, At(CardRow.Barricades, 3));
		// Column 4 is next to the leader in column 3, so the wooden barricade is a neighbour, and
		// its health must stay at 4.
		CardModel wood = Play("PlayerCards/Card_PB_TempWoodBarricade", At(CardRow.Barricades, 4));
		leader.OnTurnEnd();
		Assert.Equal(2 + 3, shambler.intProperties["attack"].Value);
		Assert.Equal(4, wood.intProperties["health"].Value);
	}

	// Out of reach

	[Fact]
	public void AnOutOfReachHordeThatOverkillsABarricadeKeepsItsSlot ()
	{
		LoadDuel();
		CardModel climber = Place("Card_EC_Climber");
		CardModel wreck = At(CardRow.Barricades, 0);
		// The climber's first target is the barricade in column 0, the same target Place would
		// have chosen.
		Assert.Same(wreck, climber.GetFirstTarget());
		climber.Target(wreck);
		Settle();
		Assert.True(climber.CurrentSlot == new CardSlot(CardRow.EnemyDeploy, 0));
		// The climber stays in its deploy slot, and the barricade slot now holds a card whose
		// class name is Null.
		Assert.Equal("Null", At(CardRow.Barricades, 0).InternalClassName);
	}

	// Empath

	[Fact]
	public void AnEmpathGrowsWhenAFellowZombieDies ()
	{
		LoadDuel();
		CardModel shambler = Place("Card_EC_Shambler");
		CardModel empath = Place("Card_EC_Empath");
		empath.OnTurnEnd();
		DuelManager.Instance.DuelAction_Destroy(shambler);
		Settle();
		Assert.Equal(1 + 1, empath.intProperties["attack"].Value);
		Assert.Equal(2 + 1, empath.intProperties["health"].Value);
	}

	// Symbiote

	[Fact]
	public void ASymbioteRidesAZombie ()
	{
		LoadDuel();
		CardModel shambler = Place("Card_EC_Shambler");
		CardModel parasite = Place("Card_EC_Parasite");
		// The parasite is placed after the shambler, so it becomes the shambler's child, and the
		// host's health shows the parasite's added 2.
		Assert.Contains(parasite, shambler.Children);
		Assert.Equal(3 + 2, shambler.intProperties["health"].Value);
	}

	[Fact]
	public void ASymbioteWhoseHostDiesTakesAnEmptySlotInTheZombieRow ()
	{
		LoadDuel();
		CardModel shambler = Place("Card_EC_Shambler");
		CardModel parasite = Place("Card_EC_Parasite");
		DuelManager.Instance.DuelAction_Destroy(shambler);
		Settle();
		// Column 0 of the zombie row is free once the shambler is destroyed, so the parasite lands
		// there.
		Assert.True(parasite.CurrentSlot == new CardSlot(CardRow.EnemyDeploy, 0));
	}

	[Fact]
	public void DestroyingAZombieAlreadyOffTheTableLetsTheDuelGoOn ()
	{
		LoadDuel();
		CardModel shambler = Place("Card_EC_Shambler");
		DuelManager.Instance.DuelAction_Destroy(shambler);
		Settle();
		// The second destroy targets a card already off the table; the test passes as long as
		// Settle neither times out nor finds an error.
		DuelManager.Instance.DuelAction_Destroy(shambler);
		Settle();
	}

	// Stacking

	[Fact]
	public void FiveShufflersStackInOneSlotAndTheTableShowsThem ()
	{
		LoadDuel();
		CardModel bottom = Place("Card_EC_Shuffler");
		// Each new shuffler targets the first one's slot and stacks onto it; the depth counts the
		// bottom card too, so 1 + 4 = 5, with 4 children.
		for (int i = 0; i < 4; i++) Place("Card_EC_Shuffler");
		Assert.Equal(5, bottom.intProperties["stackDepth"].Value);
		Assert.Equal(4, bottom.Children.Count);
	}

	[Fact]
	public void AShufflerFightsAsAStackAgainOnceAnotherModIsTakenOff ()
	{
		LoadDuel();
		CardModel shuffler = Place("Card_EC_Shuffler");
		Place("Card_ECM_Frenzy");
		// While the Frenzy mod is on, the shuffler fights with the basic trait instead of the
		// stacking one.
		Assert.True(shuffler.traits.Contains(CardTraitHandle.GCTE_Combat_CreatureBasic));
		DuelManager.Instance.DuelAction_RemoveAllMods(shuffler);
		Settle();
		Assert.True(shuffler.traits.Contains(CardTraitHandle.GCTE_Combat_CreatureStacking));
		Assert.False(shuffler.traits.Contains(CardTraitHandle.GCTE_Combat_CreatureBasic));
	}

	// Ammo

	[Fact]
	public void AnEmptyAmmoTraitLeavesAWeaponWithoutAmmoFreeToStrike ()
	{
		LoadDuel();
		CardModel shambler = Place("Card_EC_Shambler");
		CardModel chainLock = CardFactory.Instance.CreateCardInstance("Cards/GameCards/PlayerCards/Card_PM_ChainLock");
		// The trait is added to a fresh card that was never played, so only the trait decides
		// whether it may strike.
		chainLock.traits.Add(CardTraitHandle.GCTP_Combat_AmmoEmpty);
		Assert.True(chainLock.CanTargetForCombat(shambler));
	}

	// Weapon mount

	[Fact]
	public void ASpentWeaponMountGoesToThePlayersGraveyard ()
	{
		LoadDuel();
		CardModel mount = Play("PlayerCards/Card_PGM_WeaponMount", At(CardRow.PlayerDeploy, 0));
		// A gun placed in the slot spends the mount under it; it leaves at the turn's end.
		Play("PlayerCards/Card_PG_Beretta92", At(CardRow.PlayerDeploy, 0));
		DuelManager.Instance.HandleTurnButtonClick();
		// The wait lasts until the state leaves both PlayerPlay and PlayerTurnEnd, so the
		// end-of-turn clean-up that removes the mount has already run.
		Harness.RunUntil(() => Duel.Current.CurrentState != "PlayerPlay" && Duel.Current.CurrentState != "PlayerTurnEnd");
		Assert.Contains(mount, Duel.Current.Factions[Faction.Player].Graveyard.Cards);
		Assert.DoesNotContain(mount, Duel.Current.Factions[Faction.Enemy].Graveyard.Cards);
	}

	// Play state

	[Fact]
	public void AnInstantPlayedFromTheHandDiesOnce ()
	{
		LoadDuel();
		CardModel bandages = Play("PlayerCards/Card_PI_Bandages", null);
		// Single with a predicate fails if the card appears in the graveyard twice or not at all.
		Assert.Single(Duel.Current.Factions[Faction.Player].Graveyard.Cards, c => c == bandages);
	}

	[Fact]
	public void AnInstantPlayedFromTheHandInATutorialDuelDiesOnce ()
	{
		Harness.Fresh();
		Harness.WriteSave(Harness.NewCampaign(0));
		Harness.BootTo("SceneStory");
		Harness.Run(1);
		Application.LoadLevel("SceneTutorialBasic");
		// Each pass either clicks, which runs one second, or runs one second, so t counts seconds
		// up to 120; the blocker is clicked whenever it shows so the tutorial moves on.
		for (float t = 0; t < 120 && !(Duel.Current != null && Duel.Current.CurrentState == "PlayerPlay" && !DuelManager.Instance.IsBlocking); t++) {
			if (ScreenPrinter.Find("Draw/Root/Blocker") != null) Harness.Click("Draw/Root/Blocker");
			else Harness.Run(1);
		}
		// This checks that the tutorial's own PlayerPlay state is active, so the play below goes
		// through that state.
		Assert.IsType<TutorialDuelState_PlayerPlay>(Duel.Current.CurrentStateObject);
		CardModel bandages = Play("PlayerCards/Card_PI_Bandages", null);
		Assert.Single(Duel.Current.Factions[Faction.Player].Graveyard.Cards, c => c == bandages);
	}

	/// <summary>A map duel against the shamblers, run until the player's first turn.</summary>
	static void LoadDuel ()
	{
		Harness.Fresh();
		Harness.WriteSave(Harness.NewCampaign(1));
		Harness.BootTo("SceneStory");
		Harness.Run(1);
		// Fresh resets this flag to false, so it is set again before every duel.
		StoreStandIn.Paid = true;
		// Only one enemy pack is given; the player and barricade packs are empty strings.
		LocationInfo location = new LocationInfo { playerPack = "", barricadePack = "", enemyPacks = new[] { "Cards/Packs/Zombies/PCK_Shamblers" } };
		DuelManager.Instance.StartDuel(location, "SceneStory");
		Harness.RunUntil(() => Duel.Current != null && Duel.Current.CurrentState == "PlayerPlay" && !DuelManager.Instance.IsBlocking, 60);
	}

	/// <summary>A zombie card placed on its first placement slot.</summary>
	static CardModel Place (string enemyCard)
	{
		CardModel card = CardFactory.Instance.CreateCardInstance("Cards/GameCards/EnemyCards/" + enemyCard);
		// Targeting the first target is what places the zombie on the table.
		card.Target(card.GetFirstTarget());
		Settle();
		return card;
	}

	/// <summary>A player card drawn, chosen from the hand, then played on the target (if any).</summary>
	static CardModel Play (string playerCard, CardModel target)
	{
		CardModel card = CardFactory.Instance.CreateCardInstance("Cards/GameCards/" + playerCard);
		// Putting the card on top of the hand stands for a draw; SelectCard then picks it as a
		// click would.
		Duel.Current.Factions[Faction.Player].Hand.AddTop(card);
		DuelManager.Instance.SelectCard(card);
		Settle();
		if (target != null) {
			// The target must be offered as selectable, so a target the card cannot reach fails
			// here with a clear message.
			Assert.Contains(target, Duel.Current.SelectableCards);
			DuelManager.Instance.SelectCard(target);
			Settle();
		}
		return card;
	}

	static CardModel At (CardRow row, int column)
	{
		// Single fails if the slot holds no active card or more than one.
		return Duel.Current.ActiveCards.Single(c => c.CurrentSlot == new CardSlot(row, column));
	}

	static void Settle ()
	{
		Harness.RunUntil(() => !DuelManager.Instance.IsBlocking);
		// RunUntil already fails on a timeout; this also fails the test when an error was raised
		// during the frames it ran.
		Assert.Null(Host.LastError);
	}
}
