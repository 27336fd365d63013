/*
 * At each turn start, collects non-enemy cards in the Barricades row whose health is below base
 * and sorts them with the comparer. It then raises the first one's health by this card's "repair"
 * value, capped at base. Enable adds "repair" with value 2 when the card lacks it, so OnTurnStart
 * can read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal class GCTP_Effect_RepairWeakest : CardTrait
{
	public class TargetPriorityComparer : IComparer<CardModel>
	{
		public int Compare(CardModel x, CardModel y)
		{
			// Computes (xColumn - yColumn) + 10 * (yMissing - xMissing), so more missing health
			// sorts first and column breaks ties. E.g. x missing 3 in column 2 against y missing 1
			// in column 0 gives 2 - 20 = -18, so x comes first.
			int xMissing = x.intProperties["health"].BaseValue - x.intProperties["health"].Value;
			int yMissing = y.intProperties["health"].BaseValue - y.intProperties["health"].Value;
			int order = x.CurrentSlot.column - y.CurrentSlot.column;
			order += 10 * yMissing;
			return order - 10 * xMissing;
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
		List<CardModel> damaged = new List<CardModel>();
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
				damaged.Add(activeCard);
			}
		}
		// With no damaged barricade there is nothing to repair, and a single candidate needs no
		// sort.
		if (damaged.Count == 0)
		{
			return;
		}
		if (damaged.Count > 1)
		{
			damaged.Sort(_targetPriorityComparer);
		}
		CardModel weakest = damaged.First();
		weakest.intProperties["health"].Value += Model.intProperties["repair"].Value;
		if (weakest.intProperties["health"].Value > weakest.intProperties["health"].BaseValue)
		{
			weakest.intProperties["health"].Value = weakest.intProperties["health"].BaseValue;
		}
	}

	protected override void Enable()
	{
		base.Enable();
		Model.OnTurnStart += _onTurnStart;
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
