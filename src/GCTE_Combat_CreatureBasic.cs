/*
 * Gives a horde card its combat behaviour by attaching handlers to its CardModel events while the
 * trait is enabled. Targets are limited to non-enemy cards in the Barricades row. Using the card
 * on a target either replaces that target or starts a Fight through DuelManager, and OnAttacked
 * and OnKill settle the result. A nested comparer ranks candidate targets by column.
 */
using System.Collections.Generic;
using UnityEngine;

class GCTE_Combat_CreatureBasic : CardTrait
{
    /// <summary>
    /// The constructor creates each delegate once, so Enable and Disable add and remove the same
    /// instances.
    /// </summary>
    CardModel.TargetedTest _testCanTargetOptIn;
    CardModel.TargetedEvent _onUseTargeted;
    CardModel.CombatEvent _onAttack;
    CardModel.CombatEvent _onAttacked;
    CardModel.TargetedEvent _onKill;
    TargetPriorityComparer _targetPriorityComparer = new TargetPriorityComparer();

    public GCTE_Combat_CreatureBasic()
    {
        _testCanTargetOptIn = new CardModel.TargetedTest(TestCanTargetOptIn);
        _onUseTargeted = new CardModel.TargetedEvent(OnUseTargeted);
        _onAttack = new CardModel.CombatEvent(OnAttack);
        _onAttacked = new CardModel.CombatEvent(OnAttacked);
        _onKill = new CardModel.TargetedEvent(OnKill);
    }

    /// <summary>
    /// A target is allowed only when it is in the Barricades row and is not of the Enemy faction;
    /// both checks must pass.
    /// </summary>
    public bool TestCanTargetOptIn(CardModel target)
    {
        if (target.CurrentSlot.row != CardRow.Barricades)
        {
            return false;
        }
        if (target.Faction == Faction.Enemy)
        {
            return false;
        }
        return true;
    }

    public void OnUseTargeted(CardModel target)
    {
        // Nothing happens while the duel is in the "EnemyEffects" state. A target whose
        // InternalClassName is "Null" is replaced by this card instead of being fought.
        if (Duel.Current.CurrentState != "EnemyEffects")
        {
            if (target.InternalClassName == "Null")
            {
                DuelManager.Instance.DuelAction_Replace(Model, target);
            }
            else
            {
                Fight fight = new Fight(this.Model, target);
                DuelManager.Instance.DuelAction_Attack(fight, "Zombie hordes");
            }
        }
        return;
    }

    public void OnAttack(Fight fight)
    {
        return;
    }

    public void OnAttacked(Fight fight)
    {
        // Only positive damage lowers health, and the result is not clamped at zero.
        if (fight.Damage > 0)
        {
            Model.intProperties["health"].Value -= fight.Damage;
        }
        return;
    }

    public void OnKill(CardModel target)
    {
        // Overkill (target health below zero) lets the horde take the target's place, unless it
        // has a "Static" string property. An exact kill, or any kill by a static horde, just
        // destroys the target.
        if (target.intProperties["health"].Value < 0 && !Model.stringProperties.ContainsKey("Static"))
        {
            target.intProperties["health"].Value = 0;
            DuelManager.Instance.DuelAction_Replace(Model, target);
        }
        else
        {
            DuelManager.Instance.DuelAction_Destroy(target);
        }
        return;
    }

    protected override void Enable()
    {
        // Handlers are attached after base.Enable. Disable detaches the same set and sets the
        // comparer to null, so none of this trait's hooks stay on the model.
        base.Enable();
        base.Model.TestCanTargetForCombatOptIn += this._testCanTargetOptIn;
        base.Model.OnUseTargeted += this._onUseTargeted;
        base.Model.DoAttack += this._onAttack;
        base.Model.OnAttacked += this._onAttacked;
        base.Model.OnKill += this._onKill;
        base.Model.CombatTargetPriorityComparer = this._targetPriorityComparer;
        return;
    }

    protected override void Disable()
    {
        base.Disable();
        base.Model.TestCanTargetForCombatOptIn -= this._testCanTargetOptIn;
        base.Model.OnUseTargeted -= this._onUseTargeted;
        base.Model.DoAttack -= this._onAttack;
        base.Model.OnAttacked -= this._onAttacked;
        base.Model.OnKill -= this._onKill;
        base.Model.CombatTargetPriorityComparer = null;
    }

    public class TargetPriorityComparer : IComparer<CardModel>
    {
        public TargetPriorityComparer()
        {
        }

        /// <summary>
        /// Orders by ascending column. With x in column 1 and y in column 3 the result is -2, so x
        /// sorts first; equal columns give 0.
        /// </summary>
        public int Compare(CardModel x, CardModel y)
        {
            return x.CurrentSlot.column - y.CurrentSlot.column;
        }
    }
}
