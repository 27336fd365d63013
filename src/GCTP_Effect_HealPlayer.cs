/// <summary>
/// Heals the player by this card's "heal" property, capped at maximum health; e.g. health 8 of 10
/// with heal 5 reaches 13 and is cut back to 10. Use is refused while health is already at or above
/// the maximum.
/// </summary>
internal class GCTP_Effect_HealPlayer : CardTrait
{
	private CardModel.BasicTest _testCanUse;
	private CardModel.CardEvent _onUse;

	public GCTP_Effect_HealPlayer()
	{
		_testCanUse = TestCanUse;
		_onUse = OnUse;
	}

	public bool TestCanUse()
	{
		if (Duel.Current.PlayerHealth.Value >= Duel.Current.PlayerMaxHealth)
		{
			return false;
		}
		return true;
	}

	public void OnUse()
	{
		if (Model.intProperties.ContainsKey("heal"))
		{
			Duel.Current.PlayerHealth.Value += Model.intProperties["heal"].Value;
		}
		// The clamp runs even when the card has no "heal" property.
		if (Duel.Current.PlayerHealth.Value > Duel.Current.PlayerMaxHealth)
		{
			Duel.Current.PlayerHealth.Value = Duel.Current.PlayerMaxHealth;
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
