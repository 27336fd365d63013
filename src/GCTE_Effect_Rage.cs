/*
 * Lets a card grow stronger. It is usable while both attack and health are below 10, and each use
 * in the "EnemyEffects" state adds 1 to both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;

class GCTE_Effect_Rage : CardTrait
{
    CardModel.BasicTest _canUseOptIn;
    CardModel.CardEvent _onUse;

    public GCTE_Effect_Rage() : base ()
    {
        _canUseOptIn = new CardModel.BasicTest(CanUseOptIn);
        _onUse = new CardModel.CardEvent(OnUse);
        Name = "Rage";
        ShowName = true;
    }

    private bool CanUseOptIn()
    {
        bool canUse = false;
        // Example: at attack 9 and health 4 the card is usable. One use brings attack to 10, and
        // after that it is refused.
        if (Model.intProperties["attack"].Value < 10 && Model.intProperties["health"].Value < 10)
            canUse = true;
        return canUse;
    }

    public void OnUse()
    {
        // In any other state the use changes nothing.
        if (Duel.Current.CurrentState == "EnemyEffects")
        {
            Model.intProperties["attack"].Value += 1;
            Model.intProperties["health"].Value += 1;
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
