/// <summary>
/// Duel state_ player discard.
/// </summary>
public class TutorialDuelState_PlayerDiscard : DuelState_PlayerDiscard
{
	/// <summary>
	/// Initializes a new instance of the TutorialDuelState_PlayerDiscard class.
	/// </summary>
	public TutorialDuelState_PlayerDiscard() : base()
	{
		Name = "PlayerDiscard";
		ControllingFaction = Faction.Player;
		Next = "EnemyTurn";
		DefaultUIState = "pending";
	}

	/// <summary>
	/// Called when to control.
	/// </summary>
	public override void OnTakeFocus()
	{
		DuelTutorial.CurrentCast.HandleEnterDuelState(Name);

		// Counts the deck cards left after refilling the hand to 5. For example, a deck of 3 with
		// 2 cards in hand gives 3 minus 3, which is 0, so the discard is skipped.
		int faceDownLeft = Duel.Current.Factions[Faction.Player].DuelDeck.Count - (5 - Duel.Current.Factions[Faction.Player].Hand.Count);
		// With an empty hand, or no deck cards left to replace a discard, the state completes
		// straight away.
		if ((Duel.Current.Factions[Faction.Player].Hand.Count == 0) || (faceDownLeft <= 0))
		{
			Complete = true;
		}
		else
		{
			// Show the player's hand.
			DuelManager.Instance.HandlePlayerHandButtonClick();

			// Show the caption.
			Duel.Current.ShowDiscardCaption();
		}
		
		base.OnTakeFocus();
	}

	/// <summary>
	/// Called when losing focus.
	/// </summary>
	public override void OnLoseFocus()
	{
		DuelManager.Instance.DuelAction_CheckDuelConditions();

		Duel.Current.HideDiscardCaption();

		base.OnLoseFocus();
	}

	/// <summary>
	/// Raises the select card event.
	/// </summary>
	/// <param name="c">C.</param>
	public override void DoSelectCard(CardModel c)
	{
		base.DoSelectCard(c);
	}

	/// <summary>
	/// Cancels the action.
	/// </summary>
	public override void CancelAction()
	{
		// Cancelling ends the discard with no card moved.
		Complete = true;

		base.CancelAction();
	}

	#region implemented abstract members of DuelState

	/// <summary>
	/// Raises the player selection change event.
	/// </summary>
	/// <param name="c">C.</param>
	protected override void OnPlayerSelectionChange(CardModel c)
	{
		// A null selection is also allowed and just finishes the state.
		if (c != null)
		{
			// Play the selected card back onto the bottom of the deck.
			Duel.Current.RemoveCardsFromHand(c, Faction.Player);
			Duel.Current.Factions[Faction.Player].DuelDeck.AddBottom(c);

			// Close the popup we were using.
			ScrollController.Current.Hide();

			// Un-pend the fact that the player might return to their hand.
			SceneManager.Current.SetUIState("none");
		}

		Complete = true;

		// The base is always passed null, so the selection does not stay set after the discard.
		base.OnPlayerSelectionChange(null);
	}

	#endregion
}
