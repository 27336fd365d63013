/// <summary>
/// Placement opt-out test that accepts only targets of CardClass Gun_Shotgun; every other class,
/// including the other gun classes, returns false. It is hooked on Enable and unhooked on Disable.
/// </summary>
class GCTP_Target_Shotgun : CardTrait
{
    private CardModel.TargetedTest _testCanPlaceOptOut;

    public GCTP_Target_Shotgun()
    {
        _testCanPlaceOptOut = new CardModel.TargetedTest(TestCanPlaceOptOut);
    }

    public bool TestCanPlaceOptOut(CardModel target)
    {
        if (target.CardClass == CardClass.Gun_Shotgun)
        {
            return true; //okay
        }
        return false; //not allowed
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
