/// <summary>
/// While enabled, listens to its card's OnDie, OnKill, DoMod and UndoMod events. DoMod hooks
/// OnAttacked on the card it is given and UndoMod unhooks it; each attack on that card records its
/// attacker, which stays stored until a later attack replaces it. When the card dies and a recorded
/// attacker still sits in a valid slot, every one of the attacker's
/// TestCanBeTargetedForCombatOptOut tests must accept the card. If none refuses, DuelManager runs
/// an attack built from the card and that attacker, labelled "Trap". OnKill destroys whatever the
/// card kills.
/// </summary>
internal class GCTP_Trigger_OnDie : CardTrait
{
    private CardModel _attacker;
    private CardModel.CombatEvent _onAttacked;
    private CardModel.TargetedEvent _doMod;
    private CardModel.TargetedEvent _undoMod;
    private CardModel.CardEvent _onDie;
    private CardModel.TargetedEvent _onKill;

    public GCTP_Trigger_OnDie()
    {
        _onAttacked = new CardModel.CombatEvent(OnAttacked);
        _doMod = new CardModel.TargetedEvent(DoMod);
        _undoMod = new CardModel.TargetedEvent(UndoMod);
        _onDie = new CardModel.CardEvent(OnDie);
        _onKill = new CardModel.TargetedEvent(OnKill);
    }

    public void OnAttacked(Fight fight)
    {
        _attacker = fight.Attacker;
    }

    public void DoMod(CardModel model)
    {
        model.OnAttacked += _onAttacked;
    }

    public void UndoMod(CardModel model)
    {
        model.OnAttacked -= _onAttacked;
    }

    public void OnDie()
    {
        if (_attacker != null)
        {
            if (_attacker.CurrentSlot.IsValid)
            {
                bool canBeTargeted = true;
                var tests = _attacker.TestCanBeTargetedForCombatOptOut.GetInvocationList();
                foreach (CardModel.TargetedTest test in tests)
                {
                    if (!test(Model))
                    {
                        canBeTargeted = false;
                        break;
                    }
                }
                if (canBeTargeted)
                {
                    Fight fight = new Fight(Model, _attacker);
                    DuelManager.Instance.DuelAction_Attack(fight, "Trap");
                }
            }
        }
    }

    public void OnKill(CardModel target)
    {
        DuelManager.Instance.DuelAction_Destroy(target);
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnDie += _onDie;
        Model.OnKill += _onKill;
        Model.DoMod += _doMod;
        Model.UndoMod += _undoMod;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnDie -= _onDie;
        Model.OnKill -= _onKill;
        Model.DoMod -= _doMod;
        Model.UndoMod -= _undoMod;
    }
}
