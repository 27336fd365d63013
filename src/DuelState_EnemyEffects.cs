/*
 * Lets each enemy card on a valid slot use its effect, one card per Update. On focus it gathers
 * enemy cards with a valid slot, drops stunned creatures, and queues the rest sorted by row, then
 * column. Update dequeues cards until one can act: a targeted card with a target acts on it,
 * otherwise a card whose CanUse passes is used, and cards that can do neither are skipped. The
 * state then passes to EnemyAttackBarricades.
 */
using System.Collections.Generic;

public class DuelState_EnemyEffects : DuelState
{
	Queue<CardModel> _effectsQueue = new Queue<CardModel>();
	CreatureComparer _creatureComparer = new CreatureComparer();

	public DuelState_EnemyEffects()
	{
		Name = "EnemyEffects";
		ControllingFaction = Faction.Enemy;
		Next = "EnemyAttackBarricades";
	}

	public override void OnTakeFocus()
	{
		QueueEffects();

		base.OnTakeFocus();
	}

	public override void OnLoseFocus()
	{
		PlayerSelection = null;
		base.OnLoseFocus();
	}

	public override void Update()
	{
		while (true)
		{
			if (_effectsQueue.Count == 0)
			{
				Complete = true;
				break;
			}

			CardModel effectCard = _effectsQueue.Dequeue();

			// The slot is checked again at dequeue time, so a card whose slot became invalid after
			// queueing is skipped.
			if (effectCard.CurrentSlot.IsValid)
			{
				if (effectCard.IsTargeted)
				{
					CardModel target = effectCard.GetFirstTarget();

					if (target != null)
					{
						PlayerSelection = effectCard;
						DuelManager.Instance.DuelAction_UseCardTargeted(effectCard, target);
						break;
					}
				}

				// A targeted card that found no target falls through to this check, so it can
				// still be used untargeted if CanUse allows it.
				if (effectCard.CanUse())
				{
					PlayerSelection = effectCard;
					DuelManager.Instance.DuelAction_UseCard(effectCard);
					break;
				}
			}
		}

		base.Update();
	}

	public void QueueEffects()
	{
		List<CardModel> models = new List<CardModel>();

		foreach (CardModel model in Duel.Current.ActiveCards)
		{
			bool isEnemyCard = model.Faction == Faction.Enemy;

			if(isEnemyCard)
			{
				if (model.CurrentSlot.IsValid)
				{
					// Only cards whose InternalClassName is Creature go through the cast and stun
					// check; other enemy cards are queued without it.
					if (model.InternalClassName == "Creature")
					{
						if (((CardModel_EnemyCreature)model).Stunned == false)
						{
							models.Add(model);
						}
					}
					else
					{
						models.Add(model);
					}
				}
			}
		}

		models.Sort(_creatureComparer);

		foreach (CardModel model in models)
		{
			_effectsQueue.Enqueue(model);
		}
	}

	public class CreatureComparer : IComparer<CardModel>
	{
		#region IComparer<CardModel> Members

		public int Compare(CardModel x, CardModel y)
		{
			// Each row step weighs ten, and the higher row value sorts first. For example, x in
			// row 2, column 1 against y in row 1, column 3 gives (1 - 3) + 10 - 20 = -12, so x
			// goes first. Column gaps must stay below ten for the row to dominate.
			int result = x.CurrentSlot.column - y.CurrentSlot.column;
			result += (10 * ((int)y.CurrentSlot.row));
			result -= (10 * ((int)x.CurrentSlot.row));

			return result;
		}

		#endregion
	}
}
