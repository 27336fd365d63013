/*
 * Fires the turn-end hook of queued enemy cards, one per unblocked Update, and completes when the
 * queue is empty, handing over to EnemySort. QueueCards fills that queue with enemy active cards
 * in row-then-column order. It then appends any cards from the duel's enemy end queue that are not
 * already queued, and clears that list.
 */
using System.Collections.Generic;
using System.Linq;

public class DuelState_EnemyTurnEnd : DuelState
{
	Queue<CardModel> _enemyCards = new Queue<CardModel>();
	SlotComparer _slotComparer = new SlotComparer();

	public DuelState_EnemyTurnEnd()
	{
		Name = "EnemyTurnEnd";
		ControllingFaction = Faction.Enemy;
		Next = "EnemySort";
	}

	public override void OnLoseFocus()
	{
		base.OnLoseFocus();
	}

	public override void Update()
	{
		if (DuelManager.Instance.IsBlocking == false)
		{
			if (_enemyCards.Count == 0)
			{
				Complete = true;
			}
			else
			{
				CardModel nextCard = _enemyCards.Dequeue();
				nextCard.OnTurnEnd();
			}
		}

		base.Update();
	}

	void QueueCards()
	{
		List<CardModel> models = new List<CardModel>();

		foreach(CardModel model in Duel.Current.ActiveCards)
		{
			if(model.Faction == Faction.Enemy)
			{
				models.Add(model);
			}
		}

		models.Sort(_slotComparer);

		foreach(CardModel model in models)
		{
			_enemyCards.Enqueue(model);
		}

		// The Contains check keeps a card that is already queued from the table from firing its
		// turn-end hook twice.
		foreach(CardModel model in Duel.Current.EnemyEndQueue)
		{
			if (!_enemyCards.Contains(model))
				_enemyCards.Enqueue(model);
		}

		Duel.Current.EnemyEndQueue.Clear();
	}

    class SlotComparer : IComparer<CardModel>
    {
        public int Compare(CardModel x, CardModel y)
        {
			// Uses the same weighting as the enemy effects sort: higher row value first, then
			// lower column. For example, x in row 1, column 0 against y in row 0, column 4 gives
			// -4 + 0 - 10 = -14, so x goes first.
			int result = x.CurrentSlot.column - y.CurrentSlot.column;
			result += (10 * ((int)y.CurrentSlot.row));
			result -= (10 * ((int)x.CurrentSlot.row));

			return result;
        }
    }
}
