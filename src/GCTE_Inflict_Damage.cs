/*
 * While enabled, the card listens to its own turn-start event and, during a duel, lowers the
 * player's health by its current "attack" value each time that event fires.
 */
using UnityEngine;

internal class GCTE_Inflict_Damage : CardTrait
{
    private CardModel.CardEvent _onTurnStart;

    public GCTE_Inflict_Damage()
    {
        _onTurnStart = OnTurnStart;
    }

    public void OnTurnStart()
    {
        // Outside a duel, when Duel.Current is null, no damage is dealt.
        if (Duel.Current != null)
            Duel.Current.PlayerHealth.Value -= Model.intProperties["attack"].Value;
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnTurnStart += _onTurnStart;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnTurnStart -= _onTurnStart;
    }
}
