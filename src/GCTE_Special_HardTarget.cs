/// <summary>
/// While its counter is 3 or less and its card is in the EnemyDeploy row, the card refuses combat
/// targeting from cards whose InternalClassName is "Gun"; in any other row, or later, it can be
/// targeted. The counter is set to 0 by Enable and rises by one at each of its card's turn ends.
/// Protection therefore lasts until the fourth turn end after Enable, when the counter reaches 4.
/// </summary>
class GCTE_Special_HardTarget : CardTrait
{
    private int _turnCount = 0;
    private CardModel.TargetedTest _canBeTargetedOptOut;
    private CardModel.CardEvent _turnEnd;

    public GCTE_Special_HardTarget()
    {
        _canBeTargetedOptOut = new CardModel.TargetedTest(CanBeTargetedOptOut);
        _turnEnd = new CardModel.CardEvent(TurnEnd);
        base.Name = "Hard Target";
        base.ShowName = true;
    }

    public bool CanBeTargetedOptOut(CardModel target)
    {
        if (_turnCount <= 3)
        {
            if (Model.CurrentSlot.IsValid && Model.CurrentSlot.row == CardRow.EnemyDeploy && target.InternalClassName == "Gun")
            {
                return false; //not targetable for combat
            }
        }

        return true;
    }

    void TurnEnd()
    {
        _turnCount++;
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanBeTargetedForCombatOptOut += _canBeTargetedOptOut;
        Model.OnTurnEnd += _turnEnd;
        _turnCount = 0;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanBeTargetedForCombatOptOut -= _canBeTargetedOptOut;
        Model.OnTurnEnd -= _turnEnd;
    }
}
