/// <summary>
/// Trait that lets its card target in combat only while its ammo is above zero and spends one ammo
/// per attack. The card must have an ammo property.
/// </summary>
internal class GCTP_Combat_Ammo : CardTrait
{
	private CardModel.TargetedTest _testCanTargetOptOut;

	private CardModel.CombatEvent _onAttack;

	public GCTP_Combat_Ammo()
	{
		this._testCanTargetOptOut = new CardModel.TargetedTest(this.TestCanTargetOptOut);
		this._onAttack = new CardModel.CombatEvent(this.OnAttack);
	}

	public bool TestCanTargetOptOut(CardModel target)
	{
		// Example: ammo 2 allows two attacks, after which this test fails.
		return base.Model.intProperties["ammo"].Value > 0;
	}

	public void OnAttack(Fight fight)
	{
		base.Model.intProperties["ammo"].Value--;
	}

	protected override void Enable()
	{
		base.Enable();
		base.Model.TestCanTargetForCombatOptOut += this._testCanTargetOptOut;
		base.Model.DoAttack += this._onAttack;
	}

	protected override void Disable()
	{
		base.Disable();
		base.Model.TestCanTargetForCombatOptOut -= this._testCanTargetOptOut;
		base.Model.DoAttack -= this._onAttack;
	}
}
