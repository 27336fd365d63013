/*
 * Lets a card attack barricades as an effect. It accepts only Barricade cards on valid slots as
 * targets, attacks the chosen one through DuelManager, and destroys it when the kill event fires.
 * It also provides a comparer that ranks candidate targets by column. Enable wires these handlers
 * and the comparer into Model, and Disable unhooks them and clears the comparer.
 */
using System.Collections.Generic;

internal class GCTE_Effect_DamageBarricade : CardTrait
{
	public class TargetPriorityComparer : IComparer<CardModel>
	{
		/// <summary>
		/// Returns the column difference, so lower columns sort first; e.g. columns 1 and 3 give
		/// -2, which puts the column-1 barricade ahead.
		/// </summary>
		public int Compare(CardModel x, CardModel y)
		{
			return x.CurrentSlot.column - y.CurrentSlot.column;
		}
	}

	private CardModel.TargetedTest _testCanTargetOptIn;
	private CardModel.TargetedEvent _onUseTargeted;
	private CardModel.TargetedEvent _onKill;
	
	private TargetPriorityComparer _targetPriorityComparer =
		new TargetPriorityComparer();

	public GCTE_Effect_DamageBarricade()
	{
		_testCanTargetOptIn = TestCanTargetOptIn;
		_onUseTargeted = OnUseTargeted;
		_onKill = OnKill;
		Name = "DamageBarricade";
	}

	public bool TestCanTargetOptIn(CardModel target)
	{
		if (!target.CurrentSlot.IsValid)
		{
			return false;
		}
		if (target.InternalClassName != "Barricade")
		{
			return false;
		}
		return true;
	}

	public void OnUseTargeted(CardModel target)
	{
		Fight fight = new Fight(Model, target);
		DuelManager.Instance.DuelAction_Attack(
			fight,
			"Zombie Swarms"
		);
	}

	public void OnKill(CardModel target)
	{
		DuelManager.Instance.DuelAction_Destroy(target);
	}

	protected override void Enable()
	{
		base.Enable();
		Model.TestCanTargetForEffectsOptIn += _testCanTargetOptIn;
		Model.OnUseTargeted += _onUseTargeted;
		Model.OnKill += _onKill;
		Model.EffectTargetPriorityComparer = _targetPriorityComparer;
	}

	protected override void Disable()
	{
		base.Disable();
		Model.TestCanTargetForEffectsOptIn -= _testCanTargetOptIn;
		Model.OnUseTargeted -= _onUseTargeted;
		Model.OnKill -= _onKill;
		Model.EffectTargetPriorityComparer = null;
	}
}
