/*
 * Lets a card heal itself. It is usable whenever its health differs from its BaseValue, and in the
 * "EnemyEffects" state OnUse resets its health property.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

class GCTE_Effect_HealSelf : CardTrait
{
    CardModel.BasicTest _canUseOptIn;
    CardModel.CardEvent _onUse;

    public GCTE_Effect_HealSelf() : base ()
    {
        _canUseOptIn = new CardModel.BasicTest(CanUseOptIn);
        _onUse = new CardModel.CardEvent(OnUse);
        Name = "Heal(S)";
        ShowName = true;
    }

    private bool CanUseOptIn()
    {
        bool canUse = false;
        // The test uses != rather than <, so health above BaseValue also makes the card usable.
        if (Model.intProperties["health"].Value != Model.intProperties["health"].BaseValue)
            canUse = true;
        return canUse;
    }

    public void OnUse()
    {
        // In any other state the use has no effect.
        if (Duel.Current.CurrentState == "EnemyEffects")
        {
            Model.intProperties["health"].Reset();
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanUseOptIn += _canUseOptIn;
        Model.OnUse += _onUse;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanUseOptIn -= _canUseOptIn;
        Model.OnUse -= _onUse;
    }
}
