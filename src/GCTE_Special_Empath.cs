/*
 * Each turn end, this card adds itself to the Empaths list in the GCTE_Special_EmpathSubject trait
 * of every other enemy-faction "Creature" card and of those cards' "Creature" children. The trait
 * is added to any such card that lacks it. On death it takes itself off those lists and removes
 * the trait from any card whose list becomes empty. No stats change here: when a subject dies, its
 * trait raises the attack and health of each empath on its list. Children are only examined for
 * cards that are themselves enemy creatures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Trait that registers this card as an empath on every other zombie creature and on creature
/// children of those creatures.
/// </summary>
class GCTE_Special_Empath : CardTrait
{
    private CardModel.CardEvent _onDie;
    private CardModel.CardEvent _onTurnEnd;

    public GCTE_Special_Empath()
    {
        _onDie = new CardModel.CardEvent(OnDie);
        _onTurnEnd = new CardModel.CardEvent(OnTurnEnd);
        base.Name = "Empath";
        base.ShowName = true;
    }

    void OnDie() //remove empathy bonuses
    {
        // The candidates are collected first and their traits are changed in a second loop.
        List<CardModel> cards = new List<CardModel>();
        foreach (CardModel c in Duel.Current.ActiveCards)
        {
            if (c == Model)
            {
                continue;
            }
            if (c.Faction == Faction.Enemy && c.InternalClassName == "Creature")
            {
                cards.Add(c);
                // Only one level of children is visited; grandchildren are never included.
                foreach (CardModel ch in c.Children)
                {
                    if (ch.InternalClassName == "Creature")
                    {
                        cards.Add(ch);
                    }
                }
            }
        }
        foreach (CardModel c in cards)
        {
            if (c.traits.Contains(CardTraitHandle.GCTE_Special_EmpathSubject))
            {
                GCTE_Special_EmpathSubject subjectTrait = (GCTE_Special_EmpathSubject)c.traits[CardTraitHandle.GCTE_Special_EmpathSubject];
                subjectTrait.Empaths.Remove(Model);
                // Once its last empath is gone, the card no longer holds an empty subject trait.
                if (subjectTrait.Empaths.Count == 0)
                {
                    c.traits.Remove(CardTraitHandle.GCTE_Special_EmpathSubject);
                }
            }
        }
    }

    void OnTurnEnd() //add fellow empathic bonuses
    {
        List<CardModel> cards = new List<CardModel>();
        foreach (CardModel c in Duel.Current.ActiveCards)
        {
            if (c == Model)
            {
                continue;
            }
            if (c.Faction == Faction.Enemy && c.InternalClassName == "Creature")
            {
                cards.Add(c);
                foreach (CardModel ch in c.Children)
                {
                    if (ch.InternalClassName == "Creature")
                    {
                        cards.Add(ch);
                    }
                }
            }
        }
        foreach (CardModel c in cards)
        {
            // After an add, the same indexer lookup returns the trait, so new and existing
            // subjects are handled by the same code.
            if (!c.traits.Contains(CardTraitHandle.GCTE_Special_EmpathSubject))
            {
                c.traits.Add(CardTraitHandle.GCTE_Special_EmpathSubject);
            }

            GCTE_Special_EmpathSubject subjectTrait = (GCTE_Special_EmpathSubject)c.traits[CardTraitHandle.GCTE_Special_EmpathSubject];
            // This check keeps one entry per empath even though the method runs at every turn end;
            // a duplicate entry would pay out twice when the subject dies.
            if (!subjectTrait.Empaths.Contains(Model))
            {
                subjectTrait.Empaths.AddLast(Model);
            }
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnDie += _onDie;
        Model.OnTurnEnd += _onTurnEnd;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnDie -= _onDie;
        Model.OnTurnEnd -= _onTurnEnd;
    }
}
