/*
 * A "Mounted" gun is placed onto a PlayerDeploy target that already carries mods and whose
 * "mountType" string property is "default". The gun takes the target's slot, and every mod on the
 * target is re-applied to the gun. The gun then joins the active cards and the target is killed.
 */
using UnityEngine;

internal class GCTP_Placement_GunMounted : CardTrait
{
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;

    public GCTP_Placement_GunMounted()
    {
        _canPlace = CanPlace;
        _onPlace = OnPlace;
        Name = "Mounted";
        ShowName = true;
    }
    public bool CanPlace(CardModel target)
    {
        if (target.CurrentSlot.row != CardRow.PlayerDeploy)
            return false;
        // A target with no children is refused before its properties are read.
        if (target.Children.Count == 0)
            return false;
        bool mount = false;
        // A missing "mountType" key, or any value other than "default", leaves mount false and
        // blocks placement.
        if (target.stringProperties.ContainsKey("mountType"))
            if (target.stringProperties["mountType"].Value == "default")
                mount = true;

        return mount;
    }
    private void OnPlace(CardModel target)
    {
        Model.CurrentSlot = target.CurrentSlot;
        target.CurrentSlot = CardSlot.invalid;
        // The children are copied out before ClearChildren so the loop does not run over the list
        // being cleared; each mod then applies to the gun and is reported to it.
        CardModel[] modArray = target.Children.ToArray();
        target.ClearChildren();
        foreach (CardModel mod in modArray)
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
    }
    protected override void Disable()
    {
        base.Disable();
        Model.TestCanPlaceOptIn -= _canPlace;
        Model.OnPlace -= _onPlace;
    }
}
