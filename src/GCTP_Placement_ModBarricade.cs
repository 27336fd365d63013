/*
 * Lets a player mod attach to a "Barricade" card in the Barricades row if the barricade has room.
 * Placement runs the model's DoMod on the barricade and then the barricade's OnModded. The mod is
 * not given a slot or added to the active cards.
 */
using UnityEngine;

internal class GCTP_Placement_ModBarricade : CardTrait
{
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;

    public GCTP_Placement_ModBarricade()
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

        // Capacity is "modCount" when present and one mod otherwise. For example, modCount 1 with
        // one child refuses, and with no property any existing child refuses.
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
        // The barricade is notified only after the mod has been applied.
        Model.DoMod(target);
        target.OnModded(Model);
    }
    protected override void Enable()
    {
        base.Enable();
        Model.TestCanPlaceOptIn += _canPlace;
        Model.OnPlace += _onPlace;
    }
    protected override void Disable()
    {
        base.Disable();
        Model.TestCanPlaceOptIn -= _canPlace;
        Model.OnPlace -= _onPlace;
    }
}
