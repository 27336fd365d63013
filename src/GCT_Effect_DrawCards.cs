/*
 * On use, the card raises its side's draw modifier by "drawMod", or by 1 without that property.
 * This happens only in the "EnemyEffects" state, or in "EnemyPlace" while the card is not
 * deployed.
 */
using UnityEngine;

internal class GCT_Effect_DrawCards : CardTrait
{
    private CardModel.CardEvent _onUse;

    public GCT_Effect_DrawCards()
    {
        _onUse = OnUse;
    }

    public void OnUse()
    {
        // && binds tighter than ||, so this reads: EnemyEffects, or (not deployed and EnemyPlace).
        if (Duel.Current.CurrentState == "EnemyEffects" || !Model.IsDeployed && Duel.Current.CurrentState == "EnemyPlace")
        {
            int cardsToDraw = 1;
            if (Model.intProperties.ContainsKey("drawMod"))
                cardsToDraw = Model.intProperties["drawMod"].Value;

            // Only Enemy cards feed the enemy modifier; any other faction, Neutral included, adds
            // to the player's modifier.
            if (Model.Faction == Faction.Enemy)
                Duel.Current.EnemyDrawModifier += cardsToDraw;
            else
                Duel.Current.PlayerDrawModifier += cardsToDraw;
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnUse += _onUse;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnUse -= _onUse;
    }
}
