/// <summary>
/// On use, raises both the player's maximum and current health by this card's "boost" property;
/// e.g. boost 2 takes 10 of 10 to 12 of 12. A card without "boost" does nothing, and the use test
/// always passes.
/// </summary>
internal class GCTP_Effect_BoostPlayerHealth : CardTrait
{
	private CardModel.BasicTest _testCanUse;
	private CardModel.CardEvent _onUse;

	public GCTP_Effect_BoostPlayerHealth()
	{
		_testCanUse = TestCanUse;
		_onUse = OnUse;
	}

	public bool TestCanUse()
	{
		return true;
	}

	public void OnUse()
	{
		if (Model.intProperties.ContainsKey("boost"))
		{
			Duel.Current.PlayerMaxHealth += Model.intProperties["boost"].Value;
			Duel.Current.PlayerHealth.Value += Model.intProperties["boost"].Value;
		}
	}

	protected override void Enable()
	{
		base.Enable();
		Model.TestCanUseOptIn += _testCanUse;
		Model.OnUse += _onUse;
	}

	protected override void Disable()
	{
		base.Disable();
		Model.TestCanUseOptIn -= _testCanUse;
		Model.OnUse -= _onUse;
	}
}
