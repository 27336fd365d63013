/*
 * Gives a survivor card an attack that is carried out from OnTurnStart instead of at the moment of
 * use. OnUseTargeted only stores the target and, when the card is not among the duel's active
 * cards, adds it to PlayerStartQueue. OnTurnStart then fights that target under the "Survivor"
 * label and removes the card from the queue. The trait shows its name, "Delayed".
 */
using System;
using UnityEngine;

class GCTP_Combat_Delayed : CardTrait
{
    /// <summary>
    /// Holds the target between use and turn start, and is null when no attack is pending. A second
    /// use before turn start overwrites it.
    /// </summary>
    CardModel _target;
    CardModel.TargetedTest _testCanTargetOptIn;
    CardModel.TargetedEvent _onUseTargeted;
    CardModel.CardEvent _onTurnStart;
    CardModel.CombatEvent _onAttack;
    CardModel.TargetedEvent _onKill;

    public GCTP_Combat_Delayed()
    {
        _testCanTargetOptIn = new CardModel.TargetedTest(TestCanTargetOptIn);
        _onUseTargeted = new CardModel.TargetedEvent(OnUseTargeted);
        _onTurnStart = new CardModel.CardEvent(OnTurnStart);
        _onAttack = new CardModel.CombatEvent(OnAttack);
        _onKill = new CardModel.TargetedEvent(OnKill);
        Name = "Delayed";
        ShowName = true;
    }

    public bool TestCanTargetOptIn(CardModel target)
    {
        if (target.Faction != Faction.Enemy)
        {
            return false;
        }
        if (target.CurrentSlot.row == CardRow.EnemySwarms)
        {
            return false;
        }
        return true;
    }

    public void OnUseTargeted(CardModel target)
    {
        _target = target;
        if (!Duel.Current.ActiveCards.Contains(Model))
        {
            Duel.Current.PlayerStartQueue.AddLast(Model);
        }
    }

    public void OnTurnStart()
    {
        if (_target != null)
        {
            // If the target's slot is no longer valid, no attack happens, but the pending target
            // is still cleared.
            if (_target.CurrentSlot.IsValid)
            {
                Fight fight = new Fight(this.Model, _target);
                DuelManager.Instance.DuelAction_Attack(fight, "Survivor");
            }
            _target = null;
        }
        // This runs on every turn start, even when no target is pending, so the card leaves the
        // queue after one turn start.
        if (Duel.Current.PlayerStartQueue.Contains(Model))
        {
            Duel.Current.PlayerStartQueue.Remove(Model);
        }
    }

    public void OnAttack(Fight fight)
    {
        return;
    }

    public void OnKill(CardModel target)
    {
        DuelManager.Instance.DuelAction_Destroy(target);
    }

    protected override void Enable()
    {
        base.Enable();
        base.Model.TestCanTargetForCombatOptIn += this._testCanTargetOptIn;
        base.Model.OnUseTargeted += this._onUseTargeted;
        base.Model.OnTurnStart += this._onTurnStart;
        base.Model.DoAttack += this._onAttack;
        base.Model.OnKill += this._onKill;
        return;
    }

    protected override void Disable()
    {
        base.Disable();
        base.Model.TestCanTargetForCombatOptIn -= this._testCanTargetOptIn;
        base.Model.OnUseTargeted -= this._onUseTargeted;
        base.Model.OnTurnStart -= this._onTurnStart;
        base.Model.DoAttack -= this._onAttack;
        base.Model.OnKill -= this._onKill;
    }
}
