/// <summary>
/// On each attack, lowers the defender's attack by the card's "damageMod" value, or by 1 without
/// that property. Defenders with no "attack" property are untouched. The result is not clamped:
/// damageMod 2 against a defender with attack 1 leaves -1.
/// </summary>
class GCTP_Special_Dismember : CardTrait
{
    private CardModel.CombatEvent _doAttack;

    public GCTP_Special_Dismember()
    {
        _doAttack = new CardModel.CombatEvent(DoAttack);
        base.Name = "Dismember";
        base.ShowName = true;
    }

    public void DoAttack(Fight fight)
    {
        CardModel defender = fight.Defender;
        if (defender.intProperties.ContainsKey("attack"))
        {
            int modifier = 1;
            if (Model.intProperties.ContainsKey("damageMod"))
            {
                modifier = Model.intProperties["damageMod"].Value;
            }
            defender.intProperties["attack"].Value -= modifier;
        }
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
