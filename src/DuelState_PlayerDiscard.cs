/// <summary>
/// Offers the player an optional discard after their turn: the chosen hand card goes to the bottom
/// of their deck, while cancelling or choosing nothing just completes, and EnemyTurn follows. The
/// step is skipped when the hand is empty or the deck would not outlast the next top-up to five;
/// for example, 3 deck cards with 2 in hand gives 3 - (5 - 2) = 0, so the state completes at once.
/// </summary>
public class DuelState_PlayerDiscard : DuelState
{
	public DuelState_PlayerDiscard()
	{
		Name = "PlayerDiscard";
		ControllingFaction = Faction.Player;
		Next = "EnemyTurn";
		DefaultUIState = "pending";
	}

	public override void OnTakeFocus()
	{
		int faceDownLeft = Duel.Current.Factions[Faction.Player].DuelDeck.Count - (5 - Duel.Current.Factions[Faction.Player].Hand.Count);
		
		if (Duel.Current.Factions[Faction.Player].Hand.Count == 0 || faceDownLeft <= 0)
		{
			Complete = true;
		}
		else
		{
			DuelManager.Instance.HandlePlayerHandButtonClick();
			Duel.Current.ShowDiscardCaption();
		}

		base.OnTakeFocus();
	}

	public override void OnLoseFocus()
	{
		DuelManager.Instance.DuelAction_CheckDuelConditions();
		Duel.Current.HideDiscardCaption();
		base.OnLoseFocus();
	}

	public override void DoSelectCard(CardModel c)
	{
		PlayerSelection = c;
		base.DoSelectCard(c);
	}

	public override void CancelAction()
	{
		Complete = true;
		base.CancelAction();
	}

	protected override void OnPlayerSelectionChange(CardModel c)
	{
		// A null choice completes without moving any card. In both cases the base receives null,
		// so no selection stays held.
		if (c != null)
		{
			Duel.Current.RemoveCardsFromHand(c, Faction.Player);
			Duel.Current.Factions[Faction.Player].DuelDeck.AddBottom(c);
			ScrollController.Current.Hide();
			SceneManager.Current.SetUIState("none");
		}

		Complete = true;
		base.OnPlayerSelectionChange(null);
	}
}
