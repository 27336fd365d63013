/// <summary>
/// A status trait. While enabled it carries an "acid" property for its icon and wears one point of
/// armour off the card at each turn start. When the card dies, it removes its own trait handle from
/// the card's traits.
/// </summary>
internal class GCT_Effect_Acid : CardTrait
{
    private CardModel.CardEvent _onTurnStart;
    private CardModel.CardEvent _onDie;

    public GCT_Effect_Acid()
    {
        _onTurnStart = OnTurnStart;
        _onDie = OnDie;
        Name = "AcidEffect";
    }

    public void OnTurnStart()
    {
        // Armour stops at zero. The card needs an "armour" int property, since the key is read
        // without a presence check.
        if (Model.intProperties["armour"].Value > 0)
            Model.intProperties["armour"].Value--;
    }

    public void OnDie()
    {
        Model.traits.Remove(CardTraitHandle.GCT_Effect_Acid);
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnTurnStart += _onTurnStart;
        Model.OnDie += _onDie;

        // The "acid" entry is added here and removed in Disable, so it exists only while the trait
        // is enabled.
        Model.stringProperties.Add("acid", new CardProperty<string>(string.Empty, CardIconHandle.Acid));
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnTurnStart -= _onTurnStart;
        Model.OnDie -= _onDie;

        Model.stringProperties.Remove("acid");
    }
}
