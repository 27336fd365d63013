/// <summary>
/// When this card mods a target, it subscribes to that target's turn ends and resets its counter to
/// 0. Each of the target's turn ends adds 1, and from the fourth onward each one calls
/// DuelAction_RemoveMods with the subject and 1. Example: turn ends 1 to 3 only count, and the 4th
/// gives 4 &gt; 3. UndoMod unsubscribes and clears the subject.
/// </summary>
class GCT_Special_TimeLimitedMod : CardTrait
{
    private CardModel _subject;
    private int _turnCount = 0;
    private CardModel.CardEvent _turnEnd;
    private CardModel.TargetedEvent _doMod;
    private CardModel.TargetedEvent _undoMod;

    public GCT_Special_TimeLimitedMod()
    {
        _turnEnd = new CardModel.CardEvent(TurnEnd);
        _doMod = new CardModel.TargetedEvent(DoMod);
        _undoMod = new CardModel.TargetedEvent(UndoMod);
        base.Name = "Time Limited";
        base.ShowName = false;
    }

    void TurnEnd()
    {
        _turnCount++;
        if (_turnCount > 3)
        {
            DuelManager.Instance.DuelAction_RemoveMods(_subject, 1);
        }
    }

    void DoMod(CardModel target)
    {
        _subject = target;
        _subject.OnTurnEnd += _turnEnd;
        _turnCount = 0;
    }

    void UndoMod(CardModel target)
    {
        _subject.OnTurnEnd -= _turnEnd;
        _subject = null;
    }

    protected override void Enable()
    {
        base.Enable();
        Model.DoMod += _doMod;
        Model.UndoMod += _undoMod;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.DoMod -= _doMod;
        Model.UndoMod -= _undoMod;
    }
}
