/// <summary>
/// Restores a damaged non-enemy Barricade's "health" to base by calling Reset, with the targeting
/// test registered as a combat opt-in.
/// </summary>
internal class GCTP_Effect_Repair : CardTrait
{
	private CardModel.TargetedTest _testCanTarget;
	private CardModel.TargetedEvent _onUseTargeted;

	public GCTP_Effect_Repair()
	{
		_testCanTarget = TestCanTarget;
		_onUseTargeted = OnUseTargeted;
	}

	public bool TestCanTarget(CardModel target)
	{
		if (target.Faction == Faction.Enemy)
		{
			return false;
		}
		if (target.InternalClassName != "Barricade")
		{
			return false;
		}
		// Reads "health" without a key check, so any Barricade reaching this line must have one;
		// targets at or above base, e.g. 5 of 5, are refused.
		CardProperty<int> health = target.intProperties["health"];
		if (health.Value >= health.BaseValue)
		{
			return false;
		}
		return true;
	}

	public void OnUseTargeted(CardModel target)
	{
		target.intProperties["health"].Reset();
	}

	protected override void Enable()
	{
		base.Enable();
		Model.TestCanTargetForCombatOptIn += _testCanTarget;
		Model.OnUseTargeted += _onUseTargeted;
	}

	protected override void Disable()
	{
		base.Disable();
		Model.TestCanTargetForCombatOptIn -= _testCanTarget;
		Model.OnUseTargeted -= _onUseTargeted;
	}
}
