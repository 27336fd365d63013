/// <summary>
/// Named trait that limits its card's combat targets to cards in the barricade row, through an
/// opt-out test added on enable and removed on disable.
/// </summary>
internal class GCTP_Combat_ShortRanged : CardTrait
{
	private CardModel.TargetedTest _testCanTargetOptOut;

	public GCTP_Combat_ShortRanged()
	{
		this._testCanTargetOptOut = new CardModel.TargetedTest(this.TestCanTargetOptOut);
		base.Name = "Short Ranged";
		base.ShowName = true;
	}

	public bool TestCanTargetOptOut(CardModel target)
	{
		return target.CurrentSlot.row == CardRow.Barricades;
	}

	protected override void Enable()
	{
		base.Enable();
		base.Model.TestCanTargetForCombatOptOut += this._testCanTargetOptOut;
	}

	protected override void Disable()
	{
		base.Disable();
		base.Model.TestCanTargetForCombatOptOut -= this._testCanTargetOptOut;
	}
}
