/// <summary>
/// Placement opt-out test that accepts only targets of CardClass Gun_Pistol, Gun_SubmachineGun or
/// Gun_Rifle and rejects every other class, including Gun_Shotgun. The test is hooked on Enable and
/// unhooked on Disable.
/// </summary>
class GCTP_Target_BulletsOnly : CardTrait
{
    private CardModel.TargetedTest _testCanPlaceOptOut;

    public GCTP_Target_BulletsOnly()
    {
        _testCanPlaceOptOut = new CardModel.TargetedTest(TestCanPlaceOptOut);
    }

    public bool TestCanPlaceOptOut(CardModel target)
    {
        if (target.CardClass == CardClass.Gun_Pistol || target.CardClass == CardClass.Gun_SubmachineGun || target.CardClass == CardClass.Gun_Rifle)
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
