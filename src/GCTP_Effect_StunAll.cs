/// <summary>
/// A usable effect that can be played only while some enemy card is in the EnemyDeploy row, and on
/// use marks every such card as Stunned. Its test is registered as a use opt-in and its action as a
/// use handler, both only while the trait is enabled.
/// </summary>
internal class GCTP_Effect_StunAll : CardTrait
{
    private CardModel.BasicTest _testCanUse;
    private CardModel.CardEvent _doUse;

    public GCTP_Effect_StunAll()
    {
        _testCanUse = TestCanUse;
        _doUse = DoUse;
        Name = "Stun";
        ShowName = true;
    }

    public bool TestCanUse()
    {
        // Returns on the first match. With no active enemy in that row, including an empty
        // ActiveCards, the card cannot be used.
        foreach (CardModel card in Duel.Current.ActiveCards)
        {
            if (card.Faction == Faction.Enemy)
            {
                CardSlot slot = card.CurrentSlot;
                if (slot.row == CardRow.EnemyDeploy)
                    return true;
            }
        }
        return false;
    }

    public void DoUse()
    {
        foreach (CardModel card in Duel.Current.ActiveCards)
        {
            if (card.Faction == Faction.Enemy)
            {
                if (card.CurrentSlot.row == CardRow.EnemyDeploy)
                    ((CardModel_EnemyCreature)card).Stunned = true;
            }
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanUseOptIn += _testCanUse;
        Model.OnUse += _doUse;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanUseOptIn -= _testCanUse;
        Model.OnUse -= _doUse;
    }
}
