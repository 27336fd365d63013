/*
 * Lets an enemy creature card absorb another enemy creature during the "EnemyEffects" state: it
 * adds the target's health, attack and armour to its own and destroys the target. Enable hooks the
 * targeting test, targeted-use handler, death handler and a column-ordering comparer onto the
 * Model, and Disable removes them. The _devoured flag is set after one absorption and cleared on
 * death, so the targeting test refuses every target in between.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;


class GCTE_Effect_Devour : CardTrait
{
    /// <summary>
    /// True from a successful devour until the Model dies.
    /// </summary>
    bool _devoured;

    CardModel.TargetedTest _testCanTargetOptIn;
    CardModel.TargetedEvent _onUseTargeted;
    GCTE_Effect_Devour.TargetPriorityComparer _targetPriorityComparer = new GCTE_Effect_Devour.TargetPriorityComparer();
    CardModel.CardEvent _onDie;

    public GCTE_Effect_Devour() : base ()
    {
        // Delegates are kept in fields so Enable and Disable add and remove the same instances.
        _testCanTargetOptIn = new CardModel.TargetedTest(TestCanTargetOptIn);
        _onUseTargeted = new CardModel.TargetedEvent(OnUseTargeted);
        _onDie = new CardModel.CardEvent(OnDie);
        Name = "Devour";
        ShowName = true;
    }

    public bool TestCanTargetOptIn(CardModel target)
    {
        // Once this card has devoured, it offers no targets until OnDie clears the flag.
        if (_devoured)
            return false;
        if (target == Model)
            return false;
        if (!target.CurrentSlot.IsValid)
            return false;
        if (target.Faction != Faction.Enemy)
            return false;
        if (target.InternalClassName != "Creature")
            return false;
        return true;
    }


    public void OnUseTargeted(CardModel target)
    {
        // In any other state the call does nothing and _devoured stays false.
        if (Duel.Current.CurrentState == "EnemyEffects")
        {
            // Example: a devourer with health 3, attack 2 and armour 1 that eats a target with 2,
            // 1 and 0 ends with 5, 3 and 1.
            Model.intProperties["health"].Value += target.intProperties["health"].Value;
            Model.intProperties["attack"].Value += target.intProperties["attack"].Value;
            Model.intProperties["armour"].Value += target.intProperties["armour"].Value;
            // The target's stats are read above, before it is destroyed.
            DuelManager.Instance.DuelAction_Destroy(target);
            _devoured = true;
        }
    }

    public void OnDie()
    {
        _devoured = false;
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanTargetForEffectsOptIn += _testCanTargetOptIn;
        Model.OnUseTargeted += _onUseTargeted;
        Model.OnDie += _onDie;
        // Replaces any comparer already on the Model, and Disable sets it to null.
        Model.EffectTargetPriorityComparer = _targetPriorityComparer;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanTargetForEffectsOptIn -= _testCanTargetOptIn;
        Model.OnUseTargeted -= _onUseTargeted;
        Model.OnDie -= _onDie;
        Model.EffectTargetPriorityComparer = null;
    }

    public class TargetPriorityComparer : IComparer<CardModel>
    {
        public TargetPriorityComparer() : base() { }

        public int Compare(CardModel x, CardModel y)
        {
            // Column 1 against column 3 gives -2, so an ascending sort puts the lower column
            // first.
            return x.CurrentSlot.column - y.CurrentSlot.column;
        }
    }
}
