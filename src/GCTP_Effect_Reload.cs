/// <summary>
/// Refills a player card that has an "ammo" property and no "specialAmmo" string by calling Reset
/// on its ammo. The targeting test is registered as a combat opt-in.
/// </summary>
internal class GCTP_Effect_Reload : CardTrait
{
	private CardModel.TargetedTest _testCanTarget;
	private CardModel.TargetedEvent _onUseTargeted;

	public GCTP_Effect_Reload()
	{
		_testCanTarget = TestCanTarget;
		_onUseTargeted = OnUseTargeted;
	}

	public bool TestCanTarget(CardModel target)
	{
		if (target.Faction != Faction.Player)
		{
			return false;
		}
		if (!target.intProperties.ContainsKey("ammo"))
		{
			return false;
		}
		// Cards with "specialAmmo" are refused here; GCTP_Effect_ReloadRocket handles the "rocket"
		// kind.
		if (target.stringProperties.ContainsKey("specialAmmo"))
		{
			return false;
		}
		return true;
	}

	public void OnUseTargeted(CardModel target)
	{
		target.intProperties["ammo"].Reset();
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
