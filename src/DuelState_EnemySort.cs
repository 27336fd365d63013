/*
 * Moves cards whose InternalClassName is Null behind the other cards in the enemy deploy row, and
 * separately in the barricades row, where Barricade cards are left out. Each row is sorted by
 * column. If a Null card sits left of a non-Null one, the row is reordered as the non-Null cards
 * followed by the Null cards, each group keeping column order, and passed to DuelAction_SortCards.
 * If either row was reordered, the state pauses for two seconds and completes through a queued
 * callback; otherwise it completes at once, and EnemyPlace follows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class DuelState_EnemySort : DuelState
{
    private class SlotComparer : IComparer<CardModel>
    {
        public int Compare(CardModel x, CardModel y)
        {
            // Plain column order; rows are already split into separate lists before sorting, so
            // the row is not compared.
            return (x.CurrentSlot.column - y.CurrentSlot.column);
        }
    }

    SlotComparer _slotComparer = new SlotComparer();

    public DuelState_EnemySort()
    {
        Name = "EnemySort";
        ControllingFaction = Faction.Enemy;
        Next = "EnemyPlace";
    }

    public override void OnTakeFocus()
    {
		Calculate();

        base.OnTakeFocus();
    }

    void Calculate()
    {
        // The capacity of 5 is only a starting size, and more cards still fit.
        List<CardModel> enemyDeploy = new List<CardModel>(5);
        List<CardModel> enemyBarricades = new List<CardModel>(5);
        
        foreach(CardModel card in Duel.Current.ActiveCards)
        {
            if(card.CurrentSlot.row == CardRow.EnemyDeploy)
            {
                enemyDeploy.Add(card);
            }
        }

        foreach (CardModel card in Duel.Current.ActiveCards)
        {
            if (card.CurrentSlot.row == CardRow.Barricades && card.InternalClassName != "Barricade")
            {
                enemyBarricades.Add(card);
            }
        }

        bool doSort = false;

        // With both rows empty, nothing is sorted and doSort stays false.
        if (enemyDeploy.Count > 0 || enemyBarricades.Count > 0)
        {
            enemyDeploy.Sort(_slotComparer);
            enemyBarricades.Sort(_slotComparer);
            
            bool doSortDeploy = false;
            bool hasNullDeploy = false;

            var swarmsNewOrder = new LinkedList<CardModel>();
            var nulls = new LinkedList<CardModel>();

            foreach (CardModel card in enemyDeploy)
            {
                // Walks the row left to right. doSortDeploy becomes true only when a non-Null card
                // follows a Null one: for example, [Null, A, B] becomes [A, B, Null], while [A, B,
                // Null] is already in order and is left alone.
                if(card.InternalClassName == "Null")
                {
                    hasNullDeploy = true;
                    nulls.AddLast(card);
                }
                else
                {
                    if(hasNullDeploy == true)
                    {
                        //There is a null card before a non null card
                        doSortDeploy = true;
                    }

                    swarmsNewOrder.AddLast(card);
                }
            }

            if (doSortDeploy)
            {
                foreach (var n in nulls)
                {
                    swarmsNewOrder.AddLast(n);
                }

                DuelManager.Instance.DuelAction_SortCards(swarmsNewOrder.ToArray(), CardRow.EnemyDeploy);
                doSort = true;
            }

            // The flags and lists are reset so the barricade pass starts empty, and only its own
            // doSortDeploy decides whether that row is sent.
            doSortDeploy = false;
            hasNullDeploy = false;

            swarmsNewOrder.Clear();
            nulls.Clear();

            foreach (CardModel card in enemyBarricades)
            {
                if (card.InternalClassName == "Null")
                {
                    hasNullDeploy = true;
                    nulls.AddLast(card);
                }
                else
                {
                    if (hasNullDeploy == true)
                    {
                        //There is a null card before a non null card
                        doSortDeploy = true;
                    }

                    swarmsNewOrder.AddLast(card);
                }
            }

            if (doSortDeploy)
            {
                foreach (var n in nulls)
                {
                    swarmsNewOrder.AddLast(n);
                }

                DuelManager.Instance.DuelAction_SortCards(swarmsNewOrder.ToArray(), CardRow.Barricades);
                doSort = true;
            }
        }

        // Whenever a row was reordered, completion waits on a queued two-second pause followed by
        // the CompleteSorting callback.
        if(doSort)
        {
			DuelManager.Instance.DuelAction_Pause(2f);
			DuelManager.Instance.DuelAction_TriggerAction(CompleteSorting);
        }
        else
        {
            Complete = true;
        }
    }

    void CompleteSorting()
    {
        Complete = true;
    }
}
