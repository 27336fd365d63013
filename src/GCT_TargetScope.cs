/// <summary>
/// While enabled, adds a TestCanPlaceOptOut check to its card that passes only for targets without
/// a "Scoped" key in stringProperties; Disable removes it.
/// </summary>
internal class GCT_TargetScope : CardTrait
{
    private CardModel.TargetedTest _testCanPlaceOptOut;

    public GCT_TargetScope()
    {
        _testCanPlaceOptOut = new CardModel.TargetedTest(TestCanPlaceOptOut);
    }

    public bool TestCanPlaceOptOut(CardModel target)
    {
        return !target.stringProperties.ContainsKey("Scoped");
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
