/// <summary>
/// Allows this card to be placed only on an empty "Null" card in the PlayerDeploy row, where it
/// mods that card with a "mountType" string property set to "default"; UndoMod removes it. Enable
/// replaces the card's OnDie, so death only marks removal as pending and queues the card in
/// PlayerEndQueue. At the next turn end, the card's children are cleared and it goes to the Player
/// graveyard, leaves ActiveCards, is reset, and duel conditions are rechecked. DoMod clears the
/// pending flag, so a new mod before that turn end cancels the removal.
/// </summary>
class GCTP_Placement_ModGunMount : CardTrait
{
    private CardModel.CardEvent _onDiePrevious;
    private bool _modPending = false;
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;
    private CardModel.TargetedEvent _doMod;
    private CardModel.TargetedEvent _undoMod;
    private CardModel.CardEvent _onDie;
    private CardModel.CardEvent _onTurnEnd;

    public GCTP_Placement_ModGunMount()
    {
        _canPlace = new CardModel.TargetedTest(CanPlace);
        _onPlace = new CardModel.TargetedEvent(OnPlace);
        _doMod = new CardModel.TargetedEvent(DoMod);
        _undoMod = new CardModel.TargetedEvent(UndoMod);
        _onDie = new CardModel.CardEvent(OnDie);
        _onTurnEnd = new CardModel.CardEvent(OnTurnEnd);
    }

    public bool CanPlace(CardModel target)
    {
        if (target.CurrentSlot.row != CardRow.PlayerDeploy) //only allow on deployment
        {
            return false; //not a deploy slot
        }
        if (target.InternalClassName != "Null") // only allow into empty slot
        {
            return false;
        }
        if (target.Children.Count > 0) //only allow into empty slot
        {
            return false; //target must be empty
        }

        return true;
    }

    void OnPlace(CardModel target)
    {
        base.Model.DoMod(target);
        target.OnModded(base.Model);
    }

    void DoMod(CardModel target)
    {
        target.stringProperties.Add("mountType", new CardProperty<string>("default"));
        _modPending = false;
    }

    void UndoMod(CardModel target)
    {
        target.stringProperties.Remove("mountType");
    }

    void OnDie()
    {
        _modPending = true;
        Duel.Current.PlayerEndQueue.AddLast(Model);
    }

    void OnTurnEnd()
    {
        if (_modPending)
        {
            Model.ClearChildren();
            // The spent mount goes to its own faction's graveyard.
            Duel.Current.Factions[Faction.Player].Graveyard.AddTop(base.Model);
            Duel.Current.ActiveCards.Remove(base.Model);
            base.Model.IsCurrentlyDeployed = false;
            base.Model.Reset();
            DuelManager.Instance.DuelAction_CheckDuelConditions();
            _modPending = false;
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanPlaceOptIn += _canPlace;
        Model.OnPlace += _onPlace;
        Model.DoMod += _doMod;
        Model.UndoMod += _undoMod;
        Model.OnTurnEnd += _onTurnEnd;

        _onDiePrevious = Model.OnDie;
        Model.OnDie = _onDie;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanPlaceOptIn -= _canPlace;
        Model.OnPlace -= _onPlace;
        Model.DoMod -= _doMod;
        Model.UndoMod -= _undoMod;
        Model.OnTurnEnd -= _onTurnEnd;

        Model.OnDie = _onDiePrevious;
        _onDiePrevious = null;
    }
}
