/// <summary>
/// At turn start during a duel, the card hits the player's health for its attack plus an explosive
/// bonus, then destroys itself and has the duel manager run its duel-condition check.
/// </summary>
internal class GCTE_Inflict_Kamikaze : CardTrait
{
    private CardModel.CardEvent _onTurnStart;

    public GCTE_Inflict_Kamikaze()
    {
        _onTurnStart = OnTurnStart;
        Name = "Kamikaze";
        ShowName = true;
    }

    public void OnTurnStart()
    {
        if (Duel.Current != null)
        {
            // The bonus falls back to 5 when there is no "explosive" property. For example, attack
            // 3 with no property deals 3 + 5 = 8.
            int explosiveBonus = 5;
            if (Model.intProperties.ContainsKey("explosive"))
                explosiveBonus = Model.intProperties["explosive"].Value;

            Duel.Current.PlayerHealth.Value -= Model.intProperties["attack"].Value + explosiveBonus;
            DuelManager.Instance.DuelAction_Destroy(Model);
            // This check runs after both the health loss and the removal have been applied.
            DuelManager.Instance.DuelAction_CheckDuelConditions();
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnTurnStart += _onTurnStart;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnTurnStart -= _onTurnStart;
    }
}
