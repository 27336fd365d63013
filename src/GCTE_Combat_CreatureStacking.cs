/*
 * Gives a stacking horde card its combat behaviour. A card with a "stackDepth" property counts as
 * several stacks, each worth its base health, and hits strip whole stacks together with their
 * attack and modifiers. OnDefend marks the Fight as having a stacked defender and records health
 * per stack, and OnAttacked reads that value, so the defend hook must run before damage is
 * applied. Using the card replaces a "Null" target or starts a Fight, with DuelAction_Pause(1f)
 * before and after either action.
 */
using System.Collections.Generic;
using UnityEngine;

class GCTE_Combat_CreatureStacking : CardTrait
{
    CardModel.TargetedTest _testCanTargetOptIn;
    CardModel.TargetedEvent _onUseTargeted;
    CardModel.CombatEvent _onAttack;
    CardModel.CombatEvent _onDefend;
    CardModel.CombatEvent _onAttacked;
    CardModel.TargetedEvent _onKill;
    TargetPriorityComparer _targetPriorityComparer = new TargetPriorityComparer();

    public GCTE_Combat_CreatureStacking()
    {
        _testCanTargetOptIn = new CardModel.TargetedTest(TestCanTargetOptIn);
        _onUseTargeted = new CardModel.TargetedEvent(OnUseTargeted);
        _onAttack = new CardModel.CombatEvent(OnAttack);
        _onDefend = new CardModel.CombatEvent(OnDefend);
        _onAttacked = new CardModel.CombatEvent(OnAttacked);
        _onKill = new CardModel.TargetedEvent(OnKill);
    }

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
        if (Duel.Current.CurrentState != "EnemyEffects")
        {
            if (target.InternalClassName == "Null")
            {
                DuelManager.Instance.DuelAction_Pause(1f);
                DuelManager.Instance.DuelAction_Replace(Model, target);
                DuelManager.Instance.DuelAction_Pause(1f);
            }
            else
            {
                Fight fight = new Fight(this.Model, target);
                DuelManager.Instance.DuelAction_Pause(1f);
                DuelManager.Instance.DuelAction_Attack(fight, "Zombie hordes");
                DuelManager.Instance.DuelAction_Pause(1f);
            }
        }
        return;
    }

    public void OnAttack(Fight fight)
    {
        return;
    }

    public void OnDefend(Fight fight)
    {
        // A card without "stackDepth" leaves the Fight unmarked, and OnAttacked then uses plain
        // health loss.
        if (Model.intProperties.ContainsKey("stackDepth"))
        {
            fight.StackedDefender = true;
            fight.HealthPerStack = Model.intProperties["health"].BaseValue;
        }
        return;
    }

    public void OnAttacked(Fight fight)
    {
        if (fight.Damage > 0 && Model.intProperties.ContainsKey("stackDepth"))
        {
            int health = Model.intProperties["health"].Value;
            int armour = Model.intProperties["armour"].Value;
            int attack = fight.Attack;
            int stackDepth = 1;
            if (Model.intProperties.ContainsKey("stackDepth"))
            {
                stackDepth = Model.intProperties["stackDepth"].Value;
            }
            int originalStackDepth = stackDepth;
            // This runs only when the card's armour is positive and the fight does not ignore
            // armour. Each pass absorbs one attack point, for up to fight.Armour passes and never
            // more than fight.Attack passes. For example, Armour 2 and Attack 5 leave attack at 3.
            if (armour > 0 && !fight.IgnoreArmour)
            {
                for (int i = 0; i < fight.Armour && i < fight.Attack; i++)
                {
                    armour--; // Armour degradation
                    attack--; // Killing power degradation
                }
            }
            int healthPerStack = fight.HealthPerStack;
            if (attack > 0)
            {
                // Each point removes one health. Each time health lands on a multiple of
                // healthPerStack, one stack goes, but the last stack goes only at zero or below.
                // Example: health 6, 2 per stack, depth 3, attack 5. Health 4 drops depth to 2,
                // health 2 drops it to 1, and health ends at 1. healthPerStack must be non-zero,
                // or the modulo throws DivideByZeroException.
                if (fight.IgnoreStack)
                {
                    for (int j = 0; j < attack; j++)
                    {
                        health--;
                        if (health % healthPerStack == 0)
                        {
                            if (health <= 0 || stackDepth != 1)
                            {
                                stackDepth--;
                            }
                        }
                    }
                }
                else
                {
                    // Without IgnoreStack a hit removes at most one stack. Damage stops at the top
                    // stack's lower bound. With the same numbers the threshold is (3-1)*2 = 4, so
                    // health falls from 6 to 4, depth drops to 2, and the leftover attack is
                    // discarded.
                    int stackThreshold = (stackDepth - 1) * healthPerStack;
                    for (int k = 0; k < attack; k++)
                    {
                        health--;
                        if (health == stackThreshold)
                        {
                            stackDepth--;
                            break;
                        }
                    }
                }
            }
            // Each lost stack removes one modifier and one base attack's worth of attack. Both
            // branches clamp health at zero.
            int stacksLost = originalStackDepth - stackDepth;
            if (stacksLost > 0)
            {
                DuelManager.Instance.DuelAction_RemoveMods(Model, stacksLost);
                Model.intProperties["attack"].Value -= stacksLost * Model.intProperties["attack"].BaseValue;
                Model.intProperties["health"].Value = (health < 0) ? 0 : health;
            }
            else
            {
                Model.intProperties["health"].Value = (health < 0) ? 0 : health;
            }
        }
        else
        {
            // This branch runs for zero or negative damage, or when the card has no "stackDepth".
            // Damage is subtracted directly, without clamping.
            Model.intProperties["health"].Value -= fight.Damage;
        }
        return;
    }

    public void OnKill(CardModel target)
    {
        // On overkill, the target's health is reset to 0 and this horde takes its place; an exact
        // kill destroys the target. There is no "Static" check here.
        if (target.intProperties["health"].Value < 0)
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
        // Besides the other handlers, this also attaches OnDefend through DoDefend.
        base.Enable();
        base.Model.TestCanTargetForCombatOptIn += this._testCanTargetOptIn;
        base.Model.OnUseTargeted += this._onUseTargeted;
        base.Model.DoAttack += this._onAttack;
        base.Model.DoDefend += this._onDefend;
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
        base.Model.DoDefend -= this._onDefend;
        base.Model.OnAttacked -= this._onAttacked;
        base.Model.OnKill -= this._onKill;
        base.Model.CombatTargetPriorityComparer = null;
    }

    public class TargetPriorityComparer : IComparer<CardModel>
    {
        public TargetPriorityComparer()
        {
        }

        public int Compare(CardModel x, CardModel y)
        {
            return x.CurrentSlot.column - y.CurrentSlot.column;
        }
    }
}
