/// <summary>
/// Takes the top card of the enemy graveyard, resets it and puts it at the bottom of the enemy duel
/// deck. The opt-in use test passes only while that graveyard holds at least one card. Enable and
/// Disable hook and unhook both the test and the use handler.
/// </summary>
internal class GCTE_Effect_Resurrect : CardTrait
{
	private CardModel.BasicTest _canUseOptIn;
	private CardModel.CardEvent _onUse;

	public GCTE_Effect_Resurrect()
	{
		_canUseOptIn = CanUseOptIn;
		_onUse = OnUse;
		Name = "Resurrect";
		ShowName = true;
	}

	private bool CanUseOptIn()
	{
		if (Duel.Current.Factions[Faction.Enemy].Graveyard.Count > 0)
		{
			return true;
		}
		return false;
	}

	public void OnUse()
	{
		CardModel cardModel =
			Duel.Current.Factions[Faction.Enemy].Graveyard.GetTop();
		cardModel.Reset();
		Duel.Current.Factions[Faction.Enemy].DuelDeck.AddBottom(cardModel);
	}

	protected override void Enable()
	{
		base.Enable();
		Model.TestCanUseOptIn += _canUseOptIn;
		Model.OnUse += _onUse;
	}

	protected override void Disable()
	{
		base.Disable();
		Model.TestCanUseOptIn -= _canUseOptIn;
		Model.OnUse -= _onUse;
	}
}
