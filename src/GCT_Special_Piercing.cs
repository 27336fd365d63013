/// <summary>
/// Sets the fight's IgnoreArmour flag to true on every attack this card makes while the trait is
/// enabled. The handler never sets the flag back to false.
/// </summary>
class GCT_Special_Piercing : CardTrait
{
    private CardModel.CombatEvent _doAttack;

    public GCT_Special_Piercing()
    {
        _doAttack = new CardModel.CombatEvent(DoAttack);
        base.Name = "Piercing";
        base.ShowName = true;
    }

    public void DoAttack(Fight fight)
    {
        fight.IgnoreArmour = true;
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
