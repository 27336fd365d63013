/*
 * While enabled, the card cannot attack a card whose InternalClassName is "Null" and cannot be
 * targeted for combat by "BarricadeMod" or "Melee" cards. It is also marked not important and
 * given a "Static" string property. Disable undoes all four changes.
 */
using System.Collections.Generic;

class GCTE_Special_OutOfReach : CardTrait
{
    /// <summary>
    /// Holds IsImportant as it was before Enable, so Disable can restore the card's own setting
    /// rather than forcing true.
    /// </summary>
    private bool _wasImportant;
    private CardModel.TargetedTest _canTargetForCombatOptOut;
    private CardModel.TargetedTest _canBeTargetedOptOut;

    public GCTE_Special_OutOfReach()
    {
        _canTargetForCombatOptOut = new CardModel.TargetedTest(CanTargetForCombatOptOut);
        _canBeTargetedOptOut = new CardModel.TargetedTest(CanBeTargetedOptOut);
        base.Name = "Out Of Reach";
        base.ShowName = true;
    }

    public bool CanTargetForCombatOptOut(CardModel target)
    {
        if (target.InternalClassName == "Null")
        {
            return false; //not targetable for combat
        }
        return true;
    }

    public bool CanBeTargetedOptOut(CardModel target)
    {
        if (target.InternalClassName == "BarricadeMod" || target.InternalClassName == "Melee")
        {
            return false; //not targetable for combat
        }
        return true;
    }

    protected override void Enable()
    {
        base.Enable();
        _wasImportant = Model.IsImportant;
        Model.IsImportant = false;
        Model.TestCanTargetForCombatOptOut += _canTargetForCombatOptOut;
        Model.TestCanBeTargetedForCombatOptOut += _canBeTargetedOptOut;
        // Disable removes this key, so Enable and Disable are expected to alternate.
        Model.stringProperties.Add("Static", new CardProperty<string>("true"));
    }

    protected override void Disable()
    {
        base.Disable();
        Model.IsImportant = _wasImportant;
        Model.TestCanTargetForCombatOptOut -= _canTargetForCombatOptOut;
        Model.TestCanBeTargetedForCombatOptOut -= _canBeTargetedOptOut;
        Model.stringProperties.Remove("Static");
    }
}
