/*
 * Stores the empath cards registered on this card. When the card dies, each listed empath gains 1
 * attack and 1 health, and the trait then removes itself from the dying card.
 */
using System;
using System.Collections.Generic;
using System.Linq;

class GCTE_Special_EmpathSubject : CardTrait
{
    private CardModel.CardEvent _onDie;
    private LinkedList<CardModel> _empaths = new LinkedList<CardModel>();

    public GCTE_Special_EmpathSubject()
    {
        _onDie = new CardModel.CardEvent(OnDie);
        base.Name = "EmpathSubject";
    }

    public LinkedList<CardModel> Empaths { get { return _empaths; } }

    void OnDie()
    {
        // A card is never rewarded for its own death.
        if (Empaths.Contains(Model))
        {
            Empaths.Remove(Model);
        }
        foreach (CardModel c in Empaths)
        {
            c.intProperties["attack"].Value += 1;
            c.intProperties["health"].Value += 1;
        }
        Model.traits.Remove(CardTraitHandle.GCTE_Special_EmpathSubject);
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnDie += _onDie;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnDie -= _onDie;
    }
}
