/*
 * Heals every damaged enemy creature among the active cards at once. CanUseOptIn makes the card
 * usable only when at least one enemy creature has health below its BaseValue. OnUse runs in
 * "EnemyEffects", or in "EnemyPlace" while the Model is not deployed. It heals each such creature
 * by the Model's current health, or by 1 if the Model has no health property, and then resets the
 * Model's own health.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

class GCTE_Effect_HealAll : CardTrait
{
    CardModel.BasicTest _canUseOptIn;
    CardModel.CardEvent _onUse;

    public GCTE_Effect_HealAll() : base ()
    {
        _canUseOptIn = new CardModel.BasicTest(CanUseOptIn);
        _onUse = new CardModel.CardEvent(OnUse);
        Name = "Heal(A)";
        ShowName = true;
    }

    private bool CanUseOptIn()
    {
        int count = 0;
        foreach (CardModel card in Duel.Current.ActiveCards)
        {
            if (card.Faction != Faction.Enemy)
                continue;
            if (card.InternalClassName != "Creature")
                continue;
            // Creatures at or above their BaseValue are not counted.
            if (card.intProperties["health"].Value >= card.intProperties["health"].BaseValue)
                continue;
            count++;
        }
        if (count > 0)
            return true;
        return false;
    }


    public void OnUse()
    {
        // The "EnemyPlace" branch applies only before the Model is deployed.
        if (Duel.Current.CurrentState == "EnemyEffects" || (!Model.IsDeployed && Duel.Current.CurrentState == "EnemyPlace"))
        {
            foreach (CardModel card in Duel.Current.ActiveCards)
            {
                if (card.Faction == Faction.Enemy && card.InternalClassName == "Creature" && card.intProperties.ContainsKey("health") && card.intProperties["health"].Value < card.intProperties["health"].BaseValue)
                {
                    int healAmount = 1;
                    // Example: with Model health 2, a creature at 3 of 5 rises to 5, while one at
                    // 4 of 5 reaches 6 and so is Reset below.
                    if (Model.intProperties.ContainsKey("health"))
                        healAmount = Model.intProperties["health"].Value;
                    card.intProperties["health"].Value += healAmount;
                    if (card.intProperties["health"].Value > card.intProperties["health"].BaseValue)
                        card.intProperties["health"].Reset();
                }
            }
            // This runs after the loop, so every heal uses the Model's health from before the
            // Reset.
            Model.intProperties["health"].Reset();
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanUseOptIn += _canUseOptIn;
        Model.OnUse += _onUse;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanUseOptIn -= _canUseOptIn;
        Model.OnUse -= _onUse;
    }
}
