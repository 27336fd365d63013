/*
 * Gives a survivor card a direct attack. While enabled, the card can target enemy cards outside
 * the EnemySwarms row. It fights the chosen target at once through DuelManager under the
 * "Survivor" label and destroys whatever it kills.
 */
using UnityEngine;

class GCTP_Combat_Basic : CardTrait
{
    CardModel.TargetedTest _testCanTargetOptIn;
    CardModel.TargetedEvent _onUseTargeted;
    CardModel.CombatEvent _onAttack;
    CardModel.TargetedEvent _onKill;

    public GCTP_Combat_Basic()
    {
        _testCanTargetOptIn = new CardModel.TargetedTest(TestCanTargetOptIn);
        _onUseTargeted = new CardModel.TargetedEvent(OnUseTargeted);
        _onAttack = new CardModel.CombatEvent(OnAttack);
        _onKill = new CardModel.TargetedEvent(OnKill);
    }

    /// <summary>
    /// Non-enemy cards are rejected first, then enemies in the EnemySwarms row; any other enemy is
    /// a valid target.
    /// </summary>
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
        Fight fight = new Fight(this.Model, target);
        DuelManager.Instance.DuelAction_Attack(fight, "Survivor");
        return;
    }

    public void OnAttack(Fight fight)
    {
        return;
    }

    /// <summary>
    /// Every kill destroys the target; there is no replacement or overkill handling.
    /// </summary>
    public void OnKill(CardModel target)
    {
        DuelManager.Instance.DuelAction_Destroy(target);
    }

    protected override void Enable()
    {
        base.Enable();
        base.Model.TestCanTargetForCombatOptIn += this._testCanTargetOptIn;
        base.Model.OnUseTargeted += this._onUseTargeted;
        base.Model.DoAttack += this._onAttack;
        base.Model.OnKill += this._onKill;
        return;
    }

    /// <summary>
    /// Detaches the same four handlers that Enable added.
    /// </summary>
    protected override void Disable()
    {
        base.Disable();
        base.Model.TestCanTargetForCombatOptIn -= this._testCanTargetOptIn;
        base.Model.OnUseTargeted -= this._onUseTargeted;
        base.Model.DoAttack -= this._onAttack;
        base.Model.OnKill -= this._onKill;
    }
}
