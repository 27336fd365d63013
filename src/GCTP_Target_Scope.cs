/// <summary>
/// Placement opt-out test that rejects any target already carrying a "Scoped" string property, such
/// as one added by GCTP_Special_Scoped, and accepts all others. It is active between Enable and
/// Disable.
/// </summary>
class GCTP_Target_Scope : CardTrait
{
    private CardModel.TargetedTest _testCanPlaceOptOut;

    public GCTP_Target_Scope()
    {
        _testCanPlaceOptOut = new CardModel.TargetedTest(TestCanPlaceOptOut);
    }

    public bool TestCanPlaceOptOut(CardModel target)
    {
        if (target.stringProperties.ContainsKey("Scoped"))
        {
            return false; //not allowed
        }

        return true; //okay
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanPlaceOptOut += _testCanPlaceOptOut;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanPlaceOptOut -= _testCanPlaceOptOut;
    }
}
