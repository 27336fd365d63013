/// <summary>
/// Trait for a mod placed onto a player survivor, limited by the survivor's "modCount" property
/// when it has one.
/// </summary>
class GCTP_Placement_ModSurvivor : CardTrait
{
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;

    public GCTP_Placement_ModSurvivor()
    {
        _canPlace = new CardModel.TargetedTest(CanPlace);
        _onPlace = new CardModel.TargetedEvent(OnPlace);
    }

    public bool CanPlace(CardModel target)
    {
        if (target.CurrentSlot.row != CardRow.PlayerSurvivors) //only allowed on survivor slot
        {
            return false; //not a survivor slot
        }
        // With "modCount" 2, a survivor holding 0 or 1 mods accepts another and one holding 2
        // refuses.
        if (target.intProperties.ContainsKey("modCount")) //the card defines a max mod count
        {
            if (target.Children.Count >= target.intProperties["modCount"].Value) //only allow into slot with less than max mod
            {
                return false; //target has too many mods
            }
        }
        else if (target.Children.Count > 0) //only allow into empty slot if no mod count defined
        {
            return false; //target must be empty
        }
        return true;
    }

    /// <summary>
    /// DoMod must run before OnModded so the target sees the applied bonus when notified.
    /// </summary>
    void OnPlace(CardModel target)
    {
        base.Model.DoMod(target);
        target.OnModded(base.Model);
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanPlaceOptIn += _canPlace;
        Model.OnPlace += _onPlace;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanPlaceOptIn -= _canPlace;
        Model.OnPlace -= _onPlace;
    }
}
