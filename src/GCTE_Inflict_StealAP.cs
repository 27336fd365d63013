/// <summary>
/// Each turn start moves one point of AP from the player into the card's "apMod" counter. When the
/// card dies, the whole counter is paid back to the player's AP modifier and the property is
/// dropped. Both handlers are attached in Enable and detached in Disable.
/// </summary>
internal class GCTE_Inflict_StealAP : CardTrait
{
    private CardModel.CardEvent _onTurnStart;
    private CardModel.CardEvent _onDie;

    public GCTE_Inflict_StealAP()
    {
        _onTurnStart = OnTurnStart;
        _onDie = OnDie;
        Name = "Steal AP";
        ShowName = true;
    }

    public void OnTurnStart()
    {
        // The property is created on demand with the value 0 and the AP icon, so the first turn
        // start leaves it at 1.
        if (!Model.intProperties.ContainsKey("apMod"))
        {
            Model.intProperties.Add("apMod", new CardProperty<int>(0, CardIconHandle.AP));
        }

        Model.intProperties["apMod"].Value++;
        Duel.Current.PlayerAPModifier--;
    }

    public void OnDie()
    {
        if (Model.intProperties.ContainsKey("apMod"))
        {
            // Example: after three turn starts apMod is 3, so dying returns +3 and cancels the
            // three decrements. Removing the key makes a second OnDie do nothing.
            Duel.Current.PlayerAPModifier += Model.intProperties["apMod"].Value;
            Model.intProperties.Remove("apMod");
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnTurnStart += _onTurnStart;
        Model.OnDie += _onDie;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnTurnStart -= _onTurnStart;
        Model.OnDie -= _onDie;
    }
}
