/*
 * A targeted effect named "Void" that may target only a "Barricade" card sitting in the Barricades
 * row, and on use asks the duel manager to void that card's slot. Its test is attached to the
 * model's combat-targeting opt-in, not to the placement test.
 */
using System;

internal class GCTP_Effect_VoidBarricade : CardTrait
{
    private CardModel.TargetedTest _testCanTargetOptIn;
    private CardModel.TargetedEvent _onUseTargeted;


    public GCTP_Effect_VoidBarricade()
    {
        _testCanTargetOptIn = TestCanTargetOptIn;
        _onUseTargeted = OnUseTargeted;
        Name = "Void";
        ShowName = true;
    }

    public bool TestCanTargetOptIn(CardModel target)
    {
        // Both the row and the class must match; an empty slot in the Barricades row does not
        // qualify.
        if (target.CurrentSlot.row != CardRow.Barricades)
            return false;

        if (target.InternalClassName != "Barricade")
            return false;

        return true;
    }

    public void OnUseTargeted(CardModel target)
    {
        DuelManager.Instance.DuelAction_VoidSlot(target);
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanTargetForCombatOptIn += _testCanTargetOptIn;
        Model.OnUseTargeted += _onUseTargeted;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanTargetForCombatOptIn -= _testCanTargetOptIn;
        Model.OnUseTargeted -= _onUseTargeted;
    }
}
