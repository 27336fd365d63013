/*
 * A targeted effect: when used on a card that holds any mods, it asks the duel manager to remove
 * all of them.
 */
using UnityEngine;

internal class GCT_Effect_RemoveMods : CardTrait
{
    private CardModel.TargetedEvent _onUseTargeted;

    public GCT_Effect_RemoveMods()
    {
        _onUseTargeted = OnUseTargeted;
        Name = "Remove Mods";
    }

    public void OnUseTargeted(CardModel target)
    {
        // A card with no children is left untouched, and the duel manager is not called.
        if (target.Children.Count != 0)
        {
            DuelManager.Instance.DuelAction_RemoveAllMods(target);
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.OnUseTargeted += _onUseTargeted;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.OnUseTargeted -= _onUseTargeted;
    }
}
