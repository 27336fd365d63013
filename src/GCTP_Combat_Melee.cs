/// <summary>
/// Trait that makes its card untargetable in combat, whatever the target, and after each targeted
/// use returns the card to the bottom of the player's duel deck, so it is reused rather than spent.
/// </summary>
internal class GCTP_Combat_Melee : CardTrait
{
	private CardModel.TargetedTest _testCanBeTargetedOptOut;

	private CardModel.TargetedEvent _onUseTargeted;

	public GCTP_Combat_Melee()
	{
		this._onUseTargeted = new CardModel.TargetedEvent(this.OnUseTargeted);
		this._testCanBeTargetedOptOut = new CardModel.TargetedTest(this.TestCanBeTargetedOptOut);
	}

	public bool TestCanBeTargetedOptOut(CardModel target)
	{
		return false;
	}

	public void OnUseTargeted(CardModel target)
	{
		// This is always the player faction's deck, whichever faction the card belongs to.
		Duel.Current.Factions[Faction.Player].DuelDeck.AddBottom(base.Model);
	}

	protected override void Enable()
	{
		base.Enable();
		base.Model.OnUseTargeted += this._onUseTargeted;
		base.Model.TestCanBeTargetedForCombatOptOut += this._testCanBeTargetedOptOut;
	}

	protected override void Disable()
	{
		base.Disable();
		base.Model.OnUseTargeted -= this._onUseTargeted;
		base.Model.TestCanBeTargetedForCombatOptOut -= this._testCanBeTargetedOptOut;
	}
}
