/*
 * Runs the enemy step where creatures in the enemy deploy row attack targets, one attack at a
 * time. On focus it queues every unstunned enemy card in that row whose attack is above zero,
 * sorted by column. Each unblocked Update dequeues attackers until one has a target, has it attack
 * that target while it is selected, and then stops so the attack can play out. When the queue is
 * empty the state completes, with EnemyTurnEnd named as the next state.
 */
using System.Collections.Generic;

public class DuelState_EnemyAttackBarricades : DuelState
{
	Queue<CardModel> _attacking = new Queue<CardModel>();
	CreatureComparer _creatureComparer = new CreatureComparer();

	public DuelState_EnemyAttackBarricades()
	{
		Name = "EnemyAttackBarricades";
		ControllingFaction = Faction.Enemy;
		Next = "EnemyTurnEnd";
	}

	public override void OnTakeFocus()
	{
		QueueAttacks();

		base.OnTakeFocus();
	}

	public override void OnLoseFocus()
	{
		PlayerSelection = null;
		base.OnLoseFocus();
	}

	public override void Update()
	{
		if (DuelManager.Instance.IsBlocking == false)
		{
			// Attackers with no target are skipped within the same frame. The loop breaks after
			// the first real attack, so only one attack starts per unblocked Update.
			while (true)
			{
				if (_attacking.Count == 0)
				{
					Complete = true;
					break;
				}

				CardModel attacker = _attacking.Dequeue();
                CardModel target = attacker.GetFirstTarget();

                if (target != null)
                {
                    DuelManager.Instance.DuelAction_SelectCard(attacker);
                    attacker.Target(target);
                    DuelManager.Instance.DuelAction_SelectCard(null);
					break;
				}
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

			// The row and faction checks run first and short-circuit, so only enemy cards in the
			// deploy row reach the cast, and those must be CardModel_EnemyCreature.
			if (model.CurrentSlot.row == CardRow.EnemyDeploy &&
				isEnemyCard &&
				((CardModel_EnemyCreature)model).Stunned == false &&
				model.intProperties["attack"].Value > 0)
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

	public class CreatureComparer : IComparer<CardModel>
    {
        #region IComparer<CardModel> Members

        public int Compare(CardModel x, CardModel y)
        {
			// Orders by column, lowest first, so attacks go left to right; for example, column 1
			// sorts before column 3 because 1 - 3 = -2.
			return x.CurrentSlot.column - y.CurrentSlot.column;
		}

        #endregion
    }
}
