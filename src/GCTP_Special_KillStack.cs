/*
 * Sets the fight's IgnoreStack flag to true on every attack this card makes while the trait is
 * enabled. Nothing here ever sets it back to false.
 */
using System.Collections.Generic;

class GCTP_Special_KillStack : CardTrait
{
    private CardModel.CombatEvent _doAttack;

    public GCTP_Special_KillStack()
    {
        _doAttack = new CardModel.CombatEvent(DoAttack);
        base.Name = "Kill Stack";
        base.ShowName = true;
    }

    public void DoAttack(Fight fight)
    {
        fight.IgnoreStack = true;
    }

    protected override void Enable()
    {
        base.Enable();
        Model.DoAttack += _doAttack;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.DoAttack -= _doAttack;
    }
}
