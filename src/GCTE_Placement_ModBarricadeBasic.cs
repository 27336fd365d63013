/*
 * Lets a mod card attach to a "Barricade" card in the Barricades row when the host still has room
 * for another mod. Placement does not move the mod into a slot or add it to the active cards. It
 * applies itself through the model's DoMod delegate and then notifies the host through OnModded.
 * While enabled, a column-based comparer orders the candidate hosts.
 */
using System.Collections.Generic;


internal class GCTE_Placement_ModBarricadeBasic : CardTrait
{
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;
    private PlacementPriorityComparer _placementPriorityComparer = new PlacementPriorityComparer();

    public GCTE_Placement_ModBarricadeBasic()
    {
        _canPlace = CanPlace;
        _onPlace = OnPlace;
    }

    public bool CanPlace(CardModel target)
    {
        if (target.CurrentSlot.row != CardRow.Barricades)
            return false;

        if (target.InternalClassName != "Barricade")
            return false;

        // Capacity is the host's "modCount" when present and one mod otherwise. For example,
        // modCount 2 with two children refuses a third mod, and a host with no property refuses
        // once it has any child.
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
        // DoMod runs before the host's OnModded, so the host's handlers run after the mod's own
        // work is done.
        Model.DoMod(target);
        target.OnModded(Model);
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
            // Targets are ordered by column, ascending.
            return x.CurrentSlot.column - y.CurrentSlot.column;
        }
    }
}
