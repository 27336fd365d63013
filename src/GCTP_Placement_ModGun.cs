/*
 * Lets a player mod attach to a "Gun" card in the PlayerDeploy row while the gun has room.
 * Placement applies the mod through the model's DoMod and then calls the gun's OnModded; the mod
 * itself takes no slot.
 */
using UnityEngine;

internal class GCTP_Placement_ModGun : CardTrait
{
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;

    public GCTP_Placement_ModGun()
    {
        _canPlace = CanPlace;
        _onPlace = OnPlace;
    }

    public bool CanPlace(CardModel target)
    {
        if (target.CurrentSlot.row != CardRow.PlayerDeploy)
            return false;

        if (target.InternalClassName != "Gun")
            return false;

        // The limit is "modCount" if the gun has one and a single mod otherwise. For example,
        // modCount 2 accepts a gun with one mod and refuses one with two.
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
        // The mod is applied first, and the gun is told afterwards.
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
