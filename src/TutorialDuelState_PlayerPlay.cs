using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Duel state_ player play.
/// </summary>
public class TutorialDuelState_PlayerPlay : DuelState
{
	/// <summary>
	/// Initializes a new instance of the TutorialDuelState_PlayerPlay class.
	/// </summary>
	public TutorialDuelState_PlayerPlay() : base()
	{
		Name = "PlayerPlay";
		ControllingFaction = Faction.Player;
		Next = "PlayerTurnEnd";
		DefaultUIState = "play";
	}

	/// <summary>
	/// Called when to control.
	/// </summary>
	public override void OnTakeFocus()
	{
		// The tutorial sees the state first, since it can end its wait on PlayerPlay.
		DuelTutorial.CurrentCast.HandleEnterDuelState(Name);

		EventSystem.current.SetSelectedGameObject(TableController.Current.gameObject);

		DuelManager.Instance.FastForward = false;
		PlayerSelection = null;

		base.OnTakeFocus();
	}

	/// <summary>
	/// Called when losing focus.
	/// </summary>
	public override void OnLoseFocus()
	{
		PlayerSelection = null;

		Duel.Current.SelectableCards = null;

		SceneManager.Current.SetUIState("none");

		base.OnLoseFocus();
	}

	/// <summary>
	/// Override for handling card select event.
	/// </summary>
	/// <param name="c">C.</param>
	public override void DoSelectCard(CardModel c)
	{
		// The tutorial is told about every pick, whether from the table or the hand, before it is
		// acted on.
		if (c != null)
		{
			if (c.CurrentSlot.IsValid)
			{
				DuelTutorial.CurrentCast.HandleSelectFromTable(c.Title, c.CurrentSlot);
			}
			else
			{
				DuelTutorial.CurrentCast.HandleSelectFromHand(c.Title);
			}
		}

		// Used when the player has already selected a card that needs a target 
		// and is then selecting a card for that target.
		if (PlayerSelection != null)
		{
			// The player has selected a target, play the card.

			// Clear selectable status so inactive popup works.
			Duel.Current.SelectableCards = null;

			PlayerSelection.Target(c);

			// The targeted card leaves the hand only after Target has run.
			Duel.Current.RemoveCardsFromHand(PlayerSelection, Faction.Player);

			DuelManager.Instance.DuelAction_SelectCard(null);

			SceneManager.Current.SetUIState("play");
		}
		else
		{
			// No pending card, so this pick becomes the selection and is routed back through
			// OnPlayerSelectionChange.
			DuelManager.Instance.DuelAction_SelectCard(c);

			if (c != null)
			{
				if (c.CurrentSlot.IsValid)
				{
					TableCardView view = TableController.Current.GetTableView(c.CurrentSlot);
					view.ShowSelectedMarker(true);
				}
			}
		}
	}

	/// <summary>
	/// Cancels the action.
	/// </summary>
	public override void CancelAction()
	{
		PlayerSelection = null;

		SceneManager.Current.SetUIState("play");

		base.CancelAction();
	}

	#region implemented abstract members of DuelState

	/// <summary>
	/// Raises the player selection change event.
	/// </summary>
	/// <param name="c">C.</param>
	protected override void OnPlayerSelectionChange(CardModel c)
	{
		if (c == null)
		{
			// No card, allow disable states to process.
			DuelManager.Instance.DuelAction_CheckSelectableCards(0.0f);

			base.OnPlayerSelectionChange(c);
			return;
		}

		// Card selected, so we are going to play a card.
		// We may need a target though.
		CardModel newPlayerSelection = null;
		// Cleared first, so a stale target list never stays active.
		Duel.Current.SelectableCards = null;
		if (c.IsTargeted)
		{
			// Find out if we have any selectable targets.
			CardModel[] targets = c.GetTargets();
			// With no targets, the targeted card is neither played nor kept selected.
			if (targets != null)
			{
				// Keep the card selected while the player picks a target.
				newPlayerSelection = c;
				SceneManager.Current.SetUIState("pending");

				// Copy the selected array to the selected list.
				Duel.Current.SelectableCards = targets;
			}
		}
		else
		{
			// Play the card.
			c.OnUse();

			// OnUse runs before the card leaves the hand; an instant dies in its own OnUse.
			Duel.Current.RemoveCardsFromHand(c, Faction.Player);

			// Allow disable states to process.
			DuelManager.Instance.DuelAction_CheckSelectableCards(0.0f);
		}
		
		base.OnPlayerSelectionChange(newPlayerSelection);
	}
	#endregion
}
