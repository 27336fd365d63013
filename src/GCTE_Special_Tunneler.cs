/*
 * Adds 5 armour on Enable. It takes 5 back on Disable, on each kill, and on a targeted use against
 * a "Null" card outside the "EnemyEffects" state. Each loss is clamped so armour never falls below
 * 0. Example: starting at 2, Enable raises armour to 7 and a kill drops it to 2. Disable would
 * then reach -3 and is clamped to 0, so the trait removes less than it granted.
 */
using UnityEngine;

class GCTE_Special_Tunneler : CardTrait
{
    private CardModel.TargetedEvent _onUseTargeted;
    private CardModel.TargetedEvent _onKill;

    public GCTE_Special_Tunneler()
    {
        _onUseTargeted = new CardModel.TargetedEvent(OnUseTargeted);
        _onKill = new CardModel.TargetedEvent(OnKill);
        base.Name = "Tunneler";
        base.ShowName = true;
    }

    public void OnUseTargeted(CardModel target)
    {
        // Targeted uses made during the "EnemyEffects" state never cost armour.
        if (Duel.Current.CurrentState != "EnemyEffects")//once only
        {
            if (target.InternalClassName == "Null")//no peek at undug
            {
                Model.intProperties["armour"].Value -= 5;//loose some protection
                if (Model.intProperties["armour"].Value < 0)//and only that
                {
                    Model.intProperties["armour"].Value = 0;
                }
            }
        }
    }

    public void OnKill(CardModel target)
    {
        Model.intProperties["armour"].Value -= 5;//loose some protection
        if (Model.intProperties["armour"].Value < 0)//and only that
        {
            Model.intProperties["armour"].Value = 0;
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnUseTargeted += _onUseTargeted;
        Model.OnKill += _onKill;
        Model.intProperties["armour"].Value += 5;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnUseTargeted -= _onUseTargeted;
        Model.OnKill -= _onKill;
        Model.intProperties["armour"].Value -= 5;//loose some protection
        if (Model.intProperties["armour"].Value < 0)//and only that
        {
            Model.intProperties["armour"].Value = 0;
        }
    }
}
