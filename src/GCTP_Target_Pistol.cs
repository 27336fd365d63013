/// <summary>
/// Placement opt-out test that accepts only targets of CardClass Gun_Pistol; every other class,
/// including the other gun classes, returns false. It is hooked on Enable and unhooked on Disable.
/// </summary>
class GCTP_Target_Pistol : CardTrait
{
    private CardModel.TargetedTest _testCanPlaceOptOut;

    public GCTP_Target_Pistol()
    {
        _testCanPlaceOptOut = new CardModel.TargetedTest(TestCanPlaceOptOut);
    }

    public bool TestCanPlaceOptOut(CardModel target)
    {
        if (target.CardClass == CardClass.Gun_Pistol)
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
