/// <summary>
/// Resets "ammo" like the plain reload, but only for player cards whose "specialAmmo" string is
/// "rocket"; the test is registered as a combat opt-in.
/// </summary>
internal class GCTP_Effect_ReloadRocket : CardTrait
{
	private CardModel.TargetedTest _testCanTarget;
	private CardModel.TargetedEvent _onUseTargeted;

	public GCTP_Effect_ReloadRocket()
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
		// The key is checked before its value is read, so cards without "specialAmmo" are refused
		// without a lookup on a missing key.
		if (!target.stringProperties.ContainsKey("specialAmmo"))
		{
			return false;
		}
		if (target.stringProperties["specialAmmo"].Value != "rocket")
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
