/*
 * Gives a card a targeted heal. The candidates are enemy creatures on valid slots whose health is
 * below BaseValue, and OnUseTargeted resets the chosen target's health in "EnemyEffects" or
 * "EnemyPlace". Enable forces Model.IsTargeted to true, saving the previous value so Disable can
 * restore it. It also installs a comparer that ranks the most damaged candidates first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

class GCTE_Effect_HealWeakest : CardTrait
{
    CardModel.TargetedTest _testCanTargetOptIn;
    CardModel.TargetedEvent _onUseTargeted;
    GCTE_Effect_HealWeakest.TargetPriorityComparer _targetPriorityComparer = new GCTE_Effect_HealWeakest.TargetPriorityComparer();

    /// <summary>
    /// The IsTargeted value from before Enable, which Disable restores.
    /// </summary>
    bool _oldTargeted;

    public GCTE_Effect_HealWeakest() : base ()
    {
        _testCanTargetOptIn = new CardModel.TargetedTest(TestCanTargetOptIn);
        _onUseTargeted = new CardModel.TargetedEvent(OnUseTargeted);
        Name = "Heal(W)";
        ShowName = true;
    }

    public bool TestCanTargetOptIn(CardModel target)
    {
        if (!target.CurrentSlot.IsValid)
            return false;
        if (target.Faction != Faction.Enemy)
            return false;
        if (target.InternalClassName != "Creature")
            return false;
        CardProperty<int> health;
        // A card without a health property is refused, so no lookup fails.
        if (!target.intProperties.TryGetValue("health", out health))
            return false;
        if (health.Value >= health.BaseValue)
            return false;
        return true;
    }

    public void OnUseTargeted(CardModel target)
    {
        string state = Duel.Current.CurrentState;
        if (state == "EnemyEffects" || state == "EnemyPlace")
        {
            // Faction and class are checked again here, but slot and damage are not.
            if (target.Faction == Faction.Enemy && target.InternalClassName == "Creature")
            {
                target.intProperties["health"].Reset();
            }
        }
    }

    protected override void Enable()
    {
        base.Enable();
        // Saved before it is overwritten, so Disable restores the Model's own setting.
        _oldTargeted = Model.IsTargeted;
        Model.IsTargeted = true;
        Model.TestCanTargetForEffectsOptIn += _testCanTargetOptIn;
        Model.OnUseTargeted += _onUseTargeted;
        Model.EffectTargetPriorityComparer = _targetPriorityComparer;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.IsTargeted = _oldTargeted;
        Model.TestCanTargetForEffectsOptIn -= _testCanTargetOptIn;
        Model.OnUseTargeted -= _onUseTargeted;
        Model.EffectTargetPriorityComparer = null;
    }

    public class TargetPriorityComparer : IComparer<CardModel>
    {
        public TargetPriorityComparer() : base() { }

        public int Compare(CardModel x, CardModel y)
        {
            // Example: x has 3 damage in column 2 and y has 1 damage in column 0, giving 2 + 10 -
            // 30 = -18, so x sorts first. One point of damage outweighs any column gap under 10.
            int x_dmg = x.intProperties["health"].BaseValue - x.intProperties["health"].Value;
            int y_dmg = y.intProperties["health"].BaseValue - y.intProperties["health"].Value;
            int i = x.CurrentSlot.column - y.CurrentSlot.column;
            i += 10 * y_dmg;
            i -= 10 * x_dmg;
            return i;
        }
    }
}
