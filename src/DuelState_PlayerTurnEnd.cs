/*
 * Fires the turn-end hook of every player card on the table, one per Update in row-then-column
 * order, followed by any extra cards from the duel's player end queue. It completes when the queue
 * is empty, and PlayerDiscard follows. The end queue is cleared each time the cards are queued.
 */
using System.Collections.Generic;

public class DuelState_PlayerTurnEnd : DuelState
{
	Queue<CardModel> _playerCards = new Queue<CardModel>();
	SlotComparer _slotComparer = new SlotComparer();

	public DuelState_PlayerTurnEnd()
	{
		Name = "PlayerTurnEnd";
		ControllingFaction = Faction.Player;
		Next = "PlayerDiscard";
		DefaultUIState = "none";
	}
	
	public override void OnTakeFocus()
	{
		QueueCards();

        base.OnTakeFocus();
	}

	public override void Update()
	{
		if (_playerCards.Count == 0)
		{
			Complete = true;
		}
		else
		{
			CardModel nextCard = _playerCards.Dequeue();
			nextCard.OnTurnEnd();
		}

		base.Update();
	}

	void QueueCards()
	{
		List<CardModel> models = new List<CardModel>();

		foreach(CardModel model in Duel.Current.ActiveCards)
		{
			if(model.Faction == Faction.Player)
			{
				models.Add(model);
			}
		}

		// When the player has no active cards, the end queue is not read, but it is still cleared
		// below.
		if (models.Count > 0)
		{
			models.Sort(_slotComparer);

			foreach (CardModel model in models)
			{
				_playerCards.Enqueue(model);
			}

			foreach (CardModel model in Duel.Current.PlayerEndQueue)
			{
				if (!_playerCards.Contains(model))
					_playerCards.Enqueue(model);
			}
		}

		Duel.Current.PlayerEndQueue.Clear();
	}

    class SlotComparer : IComparer<CardModel>
    {
        public int Compare(CardModel x, CardModel y)
        {
			// Null cards and invalid slots compare as equal to anything, so they take no fixed
			// place in the order.
			if(x == null || y == null)
			{
				return 0;
			}

			if(!x.CurrentSlot.IsValid || !y.CurrentSlot.IsValid)
			{
				return 0;
			}

			// Here the lower row value comes first, the reverse of the enemy sorts. For example, x
			// in row 0, column 3 against y in row 1, column 0 gives 3 - 10 + 0 = -7, so x goes
			// first.
			int result = x.CurrentSlot.column - y.CurrentSlot.column;
			result -= (10 * ((int)y.CurrentSlot.row));
			result += (10 * ((int)x.CurrentSlot.row));
			
			return result;
		}
    }
}
