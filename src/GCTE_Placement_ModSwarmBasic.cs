/*
 * Lets a mod card attach to any card in the EnemySwarms row that has room for another mod. There
 * is no class check, unlike the barricade and gun mods. Placement calls the model's DoMod on the
 * host and then the host's OnModded, without moving the mod into a slot. While enabled, a
 * column-based comparer orders the candidates.
 */
using System.Collections.Generic;
using UnityEngine;

internal class GCTE_Placement_ModSwarmBasic : CardTrait
{
    private CardModel.TargetedTest _canPlaceOptIn;
    private CardModel.TargetedEvent _onPlace;
    private PlacementPriorityComparer _placementPriorityComparer = new PlacementPriorityComparer();

    public GCTE_Placement_ModSwarmBasic()
    {
        _canPlaceOptIn = CanPlaceOptIn;
        _onPlace = OnPlace;
    }

    public bool CanPlaceOptIn(CardModel target)
    {
        if (target.CurrentSlot.row != CardRow.EnemySwarms)
            return false;

        // The limit is "modCount" when the host has it and one mod otherwise. For example,
        // modCount 3 allows a host with two children but refuses one with three.
        if (target.intProperties.ContainsKey("modCount"))
        {
            if (target.Children.Count >= target.intProperties["modCount"].Value)
                return false;
        }
        else
        {
            if (target.Children.Count > 0)
                return false;
        }

        return true;
    }

    private void OnPlace(CardModel target)
    {
        // The mod is applied first, and the host is told afterwards.
        Model.DoMod(target);
        target.OnModded(Model);
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanPlaceOptIn += _canPlaceOptIn;
        Model.OnPlace += _onPlace;
        Model.PlacementPriorityComparer = _placementPriorityComparer;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanPlaceOptIn -= _canPlaceOptIn;
        Model.OnPlace -= _onPlace;
        Model.PlacementPriorityComparer = null;
    }

    public class PlacementPriorityComparer : IComparer<CardModel>
    {
        public int Compare(CardModel x, CardModel y)
        {
            // Targets are ordered by column, ascending.
            return x.CurrentSlot.column - y.CurrentSlot.column;
        }
    }
}
