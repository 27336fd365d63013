/// <summary>
/// A status trait. While enabled it carries a "poison" property for its icon, and at each turn
/// start it takes one health and destroys the card once health is zero. When the card dies, it
/// removes its own trait handle from the card's traits.
/// </summary>
internal class GCT_Effect_Poison : CardTrait
{
    private CardModel.CardEvent _onTurnStart;
    private CardModel.CardEvent _onDie;

    public GCT_Effect_Poison()
    {
        _onTurnStart = OnTurnStart;
        _onDie = OnDie;
        Name = "PoisonEffect";
    }

    public void OnTurnStart()
    {
        // The decrement stops at zero. For example, health 1 drops to 0 and the card is destroyed
        // that same turn start; a card already at 0 is destroyed without a decrement.
        if (Model.intProperties["health"].Value > 0)
            Model.intProperties["health"].Value--;

        if (Model.intProperties["health"].Value == 0)
        {
            DuelManager.Instance.DuelAction_Destroy(Model);
        }
    }

    public void OnDie()
    {
        // Dying takes this trait's handle off the card's trait list, so the poison does not stay
        // on the card.
        Model.traits.Remove(CardTraitHandle.GCT_Effect_Poison);
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnTurnStart += _onTurnStart;
        Model.OnDie += _onDie;

        Model.stringProperties.Add("poison", new CardProperty<string>(string.Empty, CardIconHandle.Poison));
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnTurnStart -= _onTurnStart;
        Model.OnDie -= _onDie;

        Model.stringProperties.Remove("poison");
    }
}
