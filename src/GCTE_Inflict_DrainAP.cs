/// <summary>
/// While enabled, at each of its turn ends a card in the Barricades row takes one point off the
/// player's AP modifier; cards in any other row drain nothing.
/// </summary>
internal class GCTE_Inflict_DrainAP : CardTrait
{
    private CardModel.CardEvent _onTurnEnd;

    public GCTE_Inflict_DrainAP()
    {
        _onTurnEnd = OnTurnEnd;
        Name = "Drain";
        ShowName = true;
    }

    public void OnTurnEnd()
    {
        // A card without a valid slot, such as one not on the board, is skipped before its row is
        // read.
        if (Model.CurrentSlot.IsValid)
        {
            if (Model.CurrentSlot.row == CardRow.Barricades)
                Duel.Current.PlayerAPModifier--;
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnTurnEnd += _onTurnEnd;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnTurnEnd -= _onTurnEnd;
    }
}
