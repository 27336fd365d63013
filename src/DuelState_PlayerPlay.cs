/*
 * Handles the player's main phase. On focus it fires turn-start hooks for the player start queue,
 * restores normal time scale, and clears the selection; the location pop-ups are shown only the
 * first time this instance gains focus. OnPlayerSelectionChange uses untargeted cards and removes
 * them from the hand at once, while a targeted card becomes the held selection and its targets
 * become selectable. DoSelectCard then either resolves a pending destroy choice, applies the held
 * card to the clicked card, or selects a new card. PlayerTurnEnd follows.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;

public class DuelState_PlayerPlay : DuelState
{
    private bool showPopups = true;

	public DuelState_PlayerPlay()
	{
		Name = "PlayerPlay";
		ControllingFaction = Faction.Player;
		Next = "PlayerTurnEnd";
		DefaultUIState = "play";
	}

	public override void OnTakeFocus()
	{
		// The queue is copied to an array first, so turn-start hooks may change PlayerStartQueue
		// while this loop runs.
		var startQueue = Duel.Current.PlayerStartQueue.ToArray();
		foreach(var model in startQueue)
		{
			model.OnTurnStart();
		}

		Time.timeScale = 1f;
		PlayerSelection = null;
		EventSystem.current.SetSelectedGameObject(TableController.Current.gameObject);

        if(showPopups)
        {
            showPopups = false;
            DuelManager.Instance.DuelAction_ShowPopups(DuelInfo.Current.location.popUps);
        }

		base.OnTakeFocus();
	}
	
	public override void OnLoseFocus()
	{
		PlayerSelection = null;
		Duel.Current.SelectableCards = null;

		SceneManager.Current.SetUIState("none");

		base.OnLoseFocus();
	}

	public override void DoSelectCard(CardModel c)
	{
		DuelManager manager = DuelManager.Instance;

		// A pending destroy choice takes priority: the clicked card is destroyed, selectable cards
		// are rechecked, and the default UI state returns.
		if(manager.WaitingForCardRemoveSelection)
		{
			Duel.Current.SelectableCards = null;
			manager.WaitingForCardRemoveSelection = false;

			manager.DuelAction_Destroy(c);
			manager.DuelAction_CheckSelectableCards();
			SceneManager.Current.SetUIState(DefaultUIState);
		}
		else if (PlayerSelection != null)
		{
			Duel.Current.SelectableCards = null;

			// The held card targets c and is removed from the hand only after targeting; selection
			// is then cleared.
			PlayerSelection.Target(c);
			Duel.Current.RemoveCardsFromHand(PlayerSelection, Faction.Player);
			DuelManager.Instance.DuelAction_SelectCard(null);

			SceneManager.Current.SetUIState("play");
		}
		else
		{
			DuelManager.Instance.DuelAction_SelectCard(c);

            if(c != null)
			{
                if (c.CurrentSlot.IsValid)
                {
                    TableCardView view = TableController.Current.GetTableView(c.CurrentSlot);
                    view.ShowSelectedMarker(true);
                }
            }
		}
	}

	public override void CancelAction()
	{
		PlayerSelection = null;
		SceneManager.Current.SetUIState("play");

		base.CancelAction();
	}

	protected override void OnPlayerSelectionChange(CardModel c)
	{
		DuelManager manager = DuelManager.Instance;

		if (c == null)
		{
			manager.DuelAction_CheckSelectableCards();
			base.OnPlayerSelectionChange(c);
			return;
		}

		CardModel newPlayerSelection = null;

		Duel.Current.SelectableCards = null;

		if (c.IsTargeted)
		{
			CardModel[] selectables = c.GetTargets();

			// If GetTargets returns null, the card is not held: newPlayerSelection stays null and
			// nothing is made selectable.
			if (selectables != null)
			{
				// Wait for card to be targeted.
				newPlayerSelection = c;
				SceneManager.Current.SetUIState("pending");
				Duel.Current.SelectableCards = selectables;
			}
        }
		else
		{
			// Use immediately.
			c.OnUse();
			// Untargeted cards are used (an instant dies in its own OnUse), then taken from the hand.
			Duel.Current.RemoveCardsFromHand(c, Faction.Player);
			manager.DuelAction_CheckSelectableCards();
		}

		base.OnPlayerSelectionChange(newPlayerSelection);
	}
}
