/*
 * Lets its card counterattack when the card passed to DoMod is attacked. While enabled it listens
 * to its card's DoMod, UndoMod and OnKill; DoMod hooks OnAttacked on the given card and records it
 * as _subject, and UndoMod unhooks it. OnAttacked builds a Fight from this card and the attacker,
 * has DuelManager run it as an attack, then asks DuelManager to remove mods from _subject. OnKill
 * destroys whatever the card kills.
 */
using System.Collections.Generic;

internal class GCTP_Trigger_OnAttacked : CardTrait
{
    private CardModel _attacker;
    private CardModel _subject;
    private CardModel.TargetedEvent _doMod;
    private CardModel.TargetedEvent _undoMod;
    private CardModel.CombatEvent _onAttacked;
    private CardModel.TargetedEvent _onKill;

    private LinkedListNode<CardModel>[] _mod = new LinkedListNode<CardModel>[1];

    public GCTP_Trigger_OnAttacked()
    {
        _doMod = new CardModel.TargetedEvent(DoMod);
        _undoMod = new CardModel.TargetedEvent(UndoMod);
        _onAttacked = new CardModel.CombatEvent(OnAttacked);
        _onKill = new CardModel.TargetedEvent(OnKill);
    }

    public void DoMod(CardModel model)
    {
        model.OnAttacked += _onAttacked;
        // _subject is kept so the mods removed after a counterattack come from this card.
        _subject = model;
    }

    public void UndoMod(CardModel model)
    {
        model.OnAttacked -= _onAttacked;
        _subject = null;
    }

    public void OnAttacked(Fight fight)
    {
        _attacker = fight.Attacker;
        if (_attacker != null)
        {
            // Nothing happens unless the attacker still sits in a valid slot.
            if (_attacker.CurrentSlot.IsValid)
            {
                bool canBeTargeted = true;
                var tests = _attacker.TestCanBeTargetedForCombatOptOut.GetInvocationList();
                // Every opt-out test on the attacker must accept this card; the first one to
                // refuse cancels the counterattack.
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
                    // The counterattack is labelled with this card's Title.
                    Fight counterattack = new Fight(Model, _attacker);
                    DuelManager.Instance.DuelAction_Attack(counterattack, Model.Title);
                    DuelManager.Instance.DuelAction_RemoveMods(_subject, 1);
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
        Model.DoMod += _doMod;
        Model.UndoMod += _undoMod;
        Model.OnKill += _onKill;
        if (_subject != null)
        {
            _mod[0] = _subject.Children.Find(Model);
        }
        else
        {
            _mod[0] = null;
        }
    }

    protected override void Disable()
    {
        base.Disable();
        Model.DoMod -= _doMod;
        Model.UndoMod -= _undoMod;
        Model.OnKill -= _onKill;
        _mod[0] = null;
    }
}
