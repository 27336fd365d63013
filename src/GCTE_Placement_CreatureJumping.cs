/*
 * Uses the same placement flow as the basic creature trait under the shown name "Momentum", but it
 * also accepts empty "Null" slots in the Barricades row. The creature takes the placeholder's
 * slot, inherits its mods, joins the active cards, and the placeholder is killed. The comparer
 * ranks targets by row first and by column second.
 */
using System.Collections.Generic;

using UnityEngine;

internal class GCTE_Placement_CreatureJumping : CardTrait
{
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;
    private PlacementPriorityComparer _placementPriorityComparer = new PlacementPriorityComparer();

    public GCTE_Placement_CreatureJumping()
    {
        _canPlace = CanPlace;
        _onPlace = OnPlace;
        Name = "Momentum";
        ShowName = true;
    }

    public bool CanPlace(CardModel target)
    {
        if (target.InternalClassName != "Null")
            return false;

        // Only two rows qualify: EnemyDeploy and Barricades.
        CardRow row = target.CurrentSlot.row;
        if (row != CardRow.EnemyDeploy && row != CardRow.Barricades)
            return false;

        return true;
    }

    private void OnPlace(CardModel target)
    {
        Model.CurrentSlot = target.CurrentSlot;
        target.CurrentSlot = CardSlot.invalid;
        CardModel[] mods = target.Children.ToArray();
        target.ClearChildren();
        foreach (CardModel mod in mods)
        {
            mod.DoMod(Model);
            Model.OnModded(mod);
        }
        Duel.Current.ActiveCards.AddLast(Model);
        target.OnDie();
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanPlaceOptIn += _canPlace;
        Model.OnPlace += _onPlace;
        Model.PlacementPriorityComparer = _placementPriorityComparer;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanPlaceOptIn -= _canPlace;
        Model.OnPlace -= _onPlace;
        Model.PlacementPriorityComparer = null;
    }

    public class PlacementPriorityComparer : IComparer<CardModel>
    {
        public int Compare(CardModel x, CardModel y)
        {
            // The result works out to (x.column - y.column) - 10 * (x.row - y.row), so a higher
            // numeric row sorts first and column breaks ties. Example: x in row 2, column 0
            // against y in row 1, column 3 gives -3 - 10 = -13, so x comes first. Row only
            // dominates while the column gap stays under 10.
            int result = x.CurrentSlot.column - y.CurrentSlot.column;
            result += 10 * (int)y.CurrentSlot.row;
            return result - 10 * (int)x.CurrentSlot.row;
        }
    }
}
