/// <summary>
/// Trait that empties its card's ammo when enabled and then, like the plain ammo trait, allows
/// combat targeting only with ammo above zero and spends one per attack. Unlike that trait, it also
/// accepts a card that has no ammo property.
/// </summary>
internal class GCTP_Combat_AmmoEmpty : CardTrait
{
	private CardModel.TargetedTest _testCanTargetOptOut;

	private CardModel.CombatEvent _onAttack;

	public GCTP_Combat_AmmoEmpty()
	{
		this._testCanTargetOptOut = new CardModel.TargetedTest(this.TestCanTargetOptOut);
		this._onAttack = new CardModel.CombatEvent(this.OnAttack);
	}

	public bool TestCanTargetOptOut(CardModel target)
	{
		// A card without ammo is not held back, as Enable leaves it alone.
		return !base.Model.intProperties.ContainsKey("ammo") || base.Model.intProperties["ammo"].Value > 0;
	}

	public void OnAttack(Fight fight)
	{
		if (base.Model.intProperties.ContainsKey("ammo"))
			base.Model.intProperties["ammo"].Value--;
	}

	protected override void Enable()
	{
		base.Enable();
		base.Model.TestCanTargetForCombatOptOut += this._testCanTargetOptOut;
		base.Model.DoAttack += this._onAttack;
		if (base.Model.intProperties.ContainsKey("ammo"))
		{
			// From here the card cannot target until something, such as a gun mod's ammo, raises
			// the value above zero.
			base.Model.intProperties["ammo"].Value = 0;
		}
	}

	protected override void Disable()
	{
		base.Disable();
		base.Model.TestCanTargetForCombatOptOut -= this._testCanTargetOptOut;
		base.Model.DoAttack -= this._onAttack;
	}
}
