/*
 * Lets an enemy creature be placed onto an empty "Null" slot in the EnemyDeploy row. On placement
 * the creature takes over the placeholder's slot, re-applies every mod the placeholder carried,
 * joins the duel's active cards, and the placeholder is killed. While enabled, a column-based
 * comparer is installed on the model for ordering placement targets.
 */
using System.Collections.Generic;

internal class GCTE_Placement_CreatureBasic : CardTrait
{
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;
    private PlacementPriorityComparer _placementPriorityComparer = new PlacementPriorityComparer();

    public GCTE_Placement_CreatureBasic()
    {
        _canPlace = CanPlace;
        _onPlace = OnPlace;
    }

    public bool CanPlace(CardModel target)
    {
        if (target.InternalClassName != "Null")
            return false;

        if (target.CurrentSlot.row != CardRow.EnemyDeploy)
            return false;

        return true;
    }

    private void OnPlace(CardModel target)
    {
        // The slot is copied before the placeholder is set to invalid, so the creature lands
        // exactly where the placeholder was.
        Model.CurrentSlot = target.CurrentSlot;
        target.CurrentSlot = CardSlot.invalid;
        // The children are snapshotted into an array before ClearChildren, so the loop does not
        // walk a collection that is being emptied. Each mod is then applied to the creature and
        // reported to it.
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
            // Targets are ordered by column, ascending. For example, column 1 against column 4
            // gives -3, so column 1 sorts first.
            return x.CurrentSlot.column - y.CurrentSlot.column;
        }
    }
}
