/*
 * Runs the enemy step where unstunned enemy cards in the barricades row attack the player, one per
 * unblocked Update, in column order. Before queueing, cards in the enemy swarms row get their
 * turn-start hook. When focus is lost, cards in the duel's enemy start queue get theirs. The state
 * then passes to EnemyEffects.
 */
using System.Collections.Generic;

public class DuelState_EnemyAttackPlayer : DuelState
{
	Queue<CardModel> _attacking = new Queue<CardModel>();
	CreatureComparer _creatureComparer = new CreatureComparer();

	public DuelState_EnemyAttackPlayer()
	{
		Name = "EnemyAttackPlayer";
		ControllingFaction = Faction.Enemy;
		Next = "EnemyEffects";
	}

	public override void OnTakeFocus()
	{
		// The swarm turn-start hooks run before queueing, so anything they change on the table is
		// in place before attackers are gathered.
		CalculateRollMods();
		QueueAttacks();

		base.OnTakeFocus();
	}

	public override void OnLoseFocus()
	{
		foreach (CardModel model in Duel.Current.EnemyStartQueue)
		{
			model.OnTurnStart();
		}

		PlayerSelection = null;
		base.OnLoseFocus();
	}

	public override void Update()
	{
		if (DuelManager.Instance.IsBlocking == false)
		{
			// Unlike the barricade attack state, every queued card attacks with no target check.
			// Starting one attack per unblocked frame lets each one play out before the next.
			if (_attacking.Count == 0)
			{
				Complete = true;
			}
			else
			{
				CardModel attacker = _attacking.Dequeue();
				DuelManager.Instance.DuelAction_SelectCard(attacker);
				DuelManager.Instance.DuelAction_EnemyAttackPlayer(attacker);
				DuelManager.Instance.DuelAction_SelectCard(null);
			}
		}

		base.Update();
	}

	public void QueueAttacks()
	{
		List<CardModel> models = new List<CardModel>();

		foreach (CardModel model in Duel.Current.ActiveCards)
		{
			bool isEnemyCard = model.Faction == Faction.Enemy;

			if (model.CurrentSlot.row == CardRow.Barricades &&
				isEnemyCard &&
				((CardModel_EnemyCreature)model).Stunned == false)
			{
				models.Add(model);
			}
		}

		models.Sort(_creatureComparer);

		foreach (CardModel model in models)
		{
			_attacking.Enqueue(model);
		}
	}

	void CalculateRollMods()
	{
		foreach (CardModel model in Duel.Current.ActiveCards)
		{
			if (model.CurrentSlot.row == CardRow.EnemySwarms && model.Faction == Faction.Enemy)
			{
				model.OnTurnStart();
			}
		}
	}

	public class CreatureComparer : IComparer<CardModel>
	{
		#region IComparer<CardModel> Members

		public int Compare(CardModel x, CardModel y)
		{
			return x.CurrentSlot.column - y.CurrentSlot.column;
		}

		#endregion
	}
}
