/// <summary>
/// While enabled, adds a TestCanPlaceOptOut check to its card that passes only for targets whose
/// CardClass is Gun_Shotgun; Disable removes it.
/// </summary>
internal class GCT_TargetShotgun : CardTrait
{
    private CardModel.TargetedTest _testCanPlaceOptOut;

    public GCT_TargetShotgun()
    {
        _testCanPlaceOptOut = new CardModel.TargetedTest(TestCanPlaceOptOut);
    }

    public bool TestCanPlaceOptOut(CardModel target)
    {
        return target.CardClass == CardClass.Gun_Shotgun;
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
