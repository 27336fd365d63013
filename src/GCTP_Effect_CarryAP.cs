/// <summary>
/// Moves the player's remaining AP into PlayerAPModifier, replacing any earlier modifier, and
/// zeroes PlayerAP; e.g. 3 AP left gives a modifier of 3 and 0 AP. Use is refused when AP is
/// already 0.
/// </summary>
internal class GCTP_Effect_CarryAP : CardTrait
{
	private CardModel.BasicTest _testCanUse;
	private CardModel.CardEvent _onUse;

	public GCTP_Effect_CarryAP()
	{
		_testCanUse = TestCanUse;
		_onUse = OnUse;
	}

	public bool TestCanUse()
	{
		if (Duel.Current.PlayerAP.Value == 0)
		{
			return false;
		}
		return true;
	}

	public void OnUse()
	{
		Duel.Current.PlayerAPModifier = Duel.Current.PlayerAP.Value;
		Duel.Current.PlayerAP.Value = 0;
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
