/// <summary>
/// On use, adds this card's "apMod" property to the player's AP, or 1 when the card has none; a
/// negative apMod lowers AP. The use test always passes.
/// </summary>
internal class GCTP_Effect_GainAP : CardTrait
{
	private CardModel.BasicTest _testCanUse;
	private CardModel.CardEvent _onUse;

	public GCTP_Effect_GainAP()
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
		int apGain = 1;
		if (Model.intProperties.ContainsKey("apMod"))
		{
			apGain = Model.intProperties["apMod"].Value;
		}
		Duel.Current.PlayerAP.Value += apGain;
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
