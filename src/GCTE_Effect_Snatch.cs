/// <summary>
/// Lets this card, while it sits in the Barricades row, target a player Gun in the PlayerDeploy row
/// of the same column. When the effect is used during the "EnemyEffects" state, it destroys that
/// gun.
/// </summary>
internal class GCTE_Effect_Snatch : CardTrait
{
	private CardModel.TargetedTest _testCanTargetOptIn;
	private CardModel.TargetedEvent _onUseTargeted;

	public GCTE_Effect_Snatch()
	{
		_testCanTargetOptIn = TestCanTargetOptIn;
		_onUseTargeted = OnUseTargeted;
		Name = "Snatch";
		ShowName = true;
	}

	public bool TestCanTargetOptIn(CardModel target)
	{
		// Both cards need valid slots before their rows and columns are compared.
		if (!target.CurrentSlot.IsValid || !Model.CurrentSlot.IsValid)
		{
			return false;
		}
		if (
			target.CurrentSlot.row != CardRow.PlayerDeploy
			|| Model.CurrentSlot.row != CardRow.Barricades
			|| target.CurrentSlot.column != Model.CurrentSlot.column
		)
		{
			return false;
		}
		if (target.InternalClassName != "Gun")
		{
			return false;
		}
		if (target.Faction != Faction.Player)
		{
			return false;
		}
		return true;
	}

	public void OnUseTargeted(CardModel target)
	{
		// Rechecks the gun and faction and acts only in the "EnemyEffects" state; in any other
		// state the use does nothing.
		if (
			Duel.Current.CurrentState == "EnemyEffects"
			&& target.InternalClassName == "Gun"
			&& target.Faction == Faction.Player
		)
		{
			DuelManager.Instance.DuelAction_Destroy(target);
		}
	}

	protected override void Enable()
	{
		base.Enable();
		Model.TestCanTargetForEffectsOptIn += _testCanTargetOptIn;
		Model.OnUseTargeted += _onUseTargeted;
	}

	protected override void Disable()
	{
		base.Disable();
		Model.TestCanTargetForEffectsOptIn -= _testCanTargetOptIn;
		Model.OnUseTargeted -= _onUseTargeted;
	}
}
