using System;
using System.Collections.Generic;
using System.Linq;

internal class GCTP_Effect_RepairWeakest : CardTrait
{
	public class TargetPriorityComparer : IComparer<CardModel>
	{
		/// <summary>
		/// Sorts by missing health, most first, with the lower column breaking ties. Ten times the
		/// difference outweighs columns only while they differ by under 10. For example, missing 3
		/// at column 2 against missing 1 at column 0 gives 2 - 30 + 10 = -18, so x comes first.
		/// </summary>
		public int Compare(CardModel x, CardModel y)
		{
			int num = x.intProperties["health"].BaseValue - x.intProperties["health"].Value;
			int num2 = y.intProperties["health"].BaseValue - y.intProperties["health"].Value;
			int num3 = x.CurrentSlot.column - y.CurrentSlot.column;
			num3 += 10 * num2;
			return num3 - 10 * num;
		}
	}

	private CardModel.CardEvent _onTurnStart;
	
	private TargetPriorityComparer _targetPriorityComparer =
		new TargetPriorityComparer();

	public GCTP_Effect_RepairWeakest()
	{
		_onTurnStart = OnTurnStart;
		Name = "Repair";
		ShowName = true;
	}

	public void OnTurnStart()
	{
		// Repairs one damaged, non-enemy barricade each turn start, the one with the most missing
		// health.
		List<CardModel> list = new List<CardModel>();
		foreach (CardModel activeCard in Duel.Current.ActiveCards)
		{
			if (!activeCard.CurrentSlot.IsValid)
			{
				continue;
			}
			if (
				activeCard.CurrentSlot.row == CardRow.Barricades
				&& activeCard.Faction != Faction.Enemy
				&& activeCard.intProperties.ContainsKey("health")
				&& activeCard.intProperties["health"].Value
					< activeCard.intProperties["health"].BaseValue
			)
			{
				list.Add(activeCard);
			}
		}
		// With no damaged barricade there is nothing to repair.
		if (list.Count == 0)
		{
			return;
		}
		if (list.Count > 1)
		{
			list.Sort(_targetPriorityComparer);
		}
		CardModel cardModel = list.First();
		// Adds "repair" and then clamps to base health. For example, 3/8 with repair 2 becomes 5.
		cardModel.intProperties["health"].Value += Model.intProperties["repair"].Value;
		if (cardModel.intProperties["health"].Value > cardModel.intProperties["health"].BaseValue)
		{
			cardModel.intProperties["health"].Value = cardModel.intProperties["health"].BaseValue;
		}
	}

	protected override void Enable()
	{
		base.Enable();
		Model.OnTurnStart += _onTurnStart;
		// Defaults "repair" to 2 unless the card already set it. It is left in place on disable.
		if (!Model.intProperties.ContainsKey("repair"))
		{
			Model.intProperties.Add(
				"repair",
				new CardProperty<int>(2, CardIconHandle.Health)
			);
		}
	}

	protected override void Disable()
	{
		base.Disable();
		Model.OnTurnStart -= _onTurnStart;
	}
}
