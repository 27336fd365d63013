/// <summary>
/// Placement opt-out test that returns true only for targets of CardClass Gun_Pistol,
/// Gun_SubmachineGun or Gun_Rifle; Gun_Shotgun and every non-gun class are rejected. The test is
/// hooked on Enable and unhooked on Disable.
/// </summary>
class GCT_TargetBulletsOnly : CardTrait
{
    private CardModel.TargetedTest _testCanPlaceOptOut;

    public GCT_TargetBulletsOnly()
    {
        _testCanPlaceOptOut = new CardModel.TargetedTest(TestCanPlaceOptOut);
    }

    public bool TestCanPlaceOptOut(CardModel target)
    {
        if (target.CardClass == CardClass.Gun_Pistol || 
             target.CardClass == CardClass.Gun_SubmachineGun || 
             target.CardClass == CardClass.Gun_Rifle)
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
