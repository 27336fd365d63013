/*
 * Places a barricade into an empty "Null" slot in the Barricades row. The card takes over the
 * placeholder's slot and joins the active cards, and the placeholder is invalidated and killed. No
 * mods are moved from the placeholder in this flow.
 */
using UnityEngine;

internal class GCTP_Placement_Barricade : CardTrait
{
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;

    public GCTP_Placement_Barricade()
    {
        _canPlace = CanPlace;
        _onPlace = OnPlace;
    }

    public bool CanPlace(CardModel target)
    {
        if (target.CurrentSlot.row != CardRow.Barricades)
            return false;

        if (target.InternalClassName != "Null")
            return false;

        return true;
    }

    private void OnPlace(CardModel target)
    {
        // The slot is read from the placeholder before the placeholder is set to invalid; in the
        // other order the barricade would receive the invalid slot.
        Model.CurrentSlot = target.CurrentSlot;
        Duel.Current.ActiveCards.AddLast(Model);
        target.CurrentSlot = CardSlot.invalid;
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
