/*
 * Gives the enemy-faction cards directly left and right of this card, in the same row, a bonus to
 * attack and health, and re-checks who those neighbours are at each turn end. OnTurnEnd scans
 * ActiveCards for the neighbours, and CheckAndBoost moves the bonus from the card recorded in
 * _left or _right to the newly found one. A former neighbour whose health falls to 0 or below
 * while it is on the board is destroyed. OnDie removes both bonuses and clears the record.
 */
using UnityEngine;

class GCTE_Special_BoostNeighbours : CardTrait
{
    private CardModel _left;
    private CardModel _right;
    private CardModel.CardEvent _onDie;
    private CardModel.CardEvent _onTurnEnd;

    public GCTE_Special_BoostNeighbours()
    {
        _onDie = new CardModel.CardEvent(OnDie);
        _onTurnEnd = new CardModel.CardEvent(OnTurnEnd);
        base.Name = "Leader";
        base.ShowName = true;
    }

    void CheckAndBoost(CardModel cOld, CardModel cNew)
    {
        // A neighbour that stays in place, or two nulls, is skipped, so a card that remains beside
        // this one keeps its bonus without a remove-and-add.
        if (cOld == cNew) //early out
        {
            return;
        }

        int boost = 2;
        if (Model.intProperties.ContainsKey("boost"))
        {
            boost = Model.intProperties["boost"].Value;
        }

        if (cOld != null && cOld.InternalClassName != "Null")
        {
            cOld.intProperties["attack"].Value -= boost;
            cOld.intProperties["health"].Value -= boost;

            // Example: with the default boost of 2, a former neighbour at 2 health drops to 0 and
            // is destroyed; a card without a valid slot only has its stats lowered.
            if (cOld.CurrentSlot.IsValid && cOld.intProperties["health"].Value <= 0)
            {
                DuelManager.Instance.DuelAction_Destroy(cOld);
            }
        }

        if (cNew != null && cNew.InternalClassName != "Null")
        {
            cNew.intProperties["attack"].Value += boost;
            cNew.intProperties["health"].Value += boost;
        }
    }

    void OnDie()
    {
        CheckAndBoost(_left, null);
        CheckAndBoost(_right, null);
        _left = null;
        _right = null;
    }

    /// <summary>
    /// Neighbours are recomputed each turn end; only zombie cards one column away in the same row
    /// count.
    /// </summary>
    void OnTurnEnd()
    {
        if (!Model.CurrentSlot.IsValid)
        {
            return;
        }
        CardModel left = null;
        CardModel right = null;
        foreach (CardModel c in Duel.Current.ActiveCards)
        {
            if (c.CurrentSlot.IsValid)
            {
                // If two matching cards share a column, the one later in ActiveCards wins.
                if (c.CurrentSlot.row == Model.CurrentSlot.row && c.Faction == Faction.Enemy)
                {
                    if (c.CurrentSlot.column == Model.CurrentSlot.column - 1)
                    {
                        left = c;
                    }
                    if (c.CurrentSlot.column == Model.CurrentSlot.column + 1)
                    {
                        right = c;
                    }
                }
            }
        }
        CheckAndBoost(_left, left);
        CheckAndBoost(_right, right);
        // The fields are updated only after both transfers, so next turn the bonus is taken back
        // from the cards that actually received it.
        _left = left;
        _right = right;
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnDie += _onDie;
        Model.OnTurnEnd += _onTurnEnd;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnDie -= _onDie;
        Model.OnTurnEnd -= _onTurnEnd;
    }
}
