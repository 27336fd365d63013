/*
 * Places a gun in the PlayerDeploy row onto a target that is Neutral or a "Null" placeholder. The
 * gun takes the target's slot and joins the active cards, and the target is invalidated and
 * killed. Any mods on the target are not carried over here.
 */
using UnityEngine;

internal class GCTP_Placement_GunBasic : CardTrait
{
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;

    public GCTP_Placement_GunBasic()
    {
        _canPlace = CanPlace;
        _onPlace = OnPlace;
    }

    public bool CanPlace(CardModel target)
    {
        if (target.CurrentSlot.row != CardRow.PlayerDeploy)
            return false;

        // A target is refused only if it is non-Neutral and also not "Null". For example, an
        // Enemy-faction "Null" card passes, while a Player-faction "Gun" card fails.
        if (target.Faction != Faction.Neutral && target.InternalClassName != "Null")
            return false;

        return true;
    }

    private void OnPlace(CardModel target)
    {
        Model.CurrentSlot = target.CurrentSlot;
        target.CurrentSlot = CardSlot.invalid;
        Duel.Current.ActiveCards.AddLast(Model);
        target.OnDie();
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
