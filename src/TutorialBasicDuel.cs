/*
 * A duel for the tutorials. It takes dice rolls from the running tutorial and skips deck shuffling
 * while tutorials are enabled, so decks keep their set order. While the tutorial has control it
 * lets the tutorial decide which cards are valid, and it registers tutorial versions of each duel
 * state.
 */
using UnityEngine;

public class TutorialBasicDuel : Duel
{
    public override int GetDiceRoll()
    {
        // Dice results come from the current tutorial, so a scripted duel can fix its rolls.
        return DuelTutorial.CurrentCast.GetDiceRoll();
    }

    protected override void DeferredStart()
    {
        // Decks are shuffled only when tutorials are off. Otherwise they keep their set order
        // before the base start runs.
        if (!EngineSettings.ShowTutorials)
        {
            Factions[Faction.Enemy].DuelDeck.Shuffle();
            Factions[Faction.Player].DuelDeck.Shuffle();
        }

        base.DeferredStart();
    }

    public override bool IsPlayerCardValid(CardModel card)
    {
        // While the tutorial has control, its whitelist decides and none of the rules below apply.
        if (Tutorial.Current.HasControl)
            return DuelTutorial.CurrentCast.CanSelectCard(card.Title, card.CurrentSlot);
        
        // During discard every card is valid.
        if (CurrentState == "PlayerDiscard")
            return true;

        // normal rules
        if (card.intProperties.ContainsKey("apCost") &&
            card.intProperties["apCost"].Value > PlayerAP.Value)
            return false;

        // Targeted cards need at least one target; other cards must pass CanUse.
        if (card.IsTargeted)
        {
            if (card.GetNumTargets() == 0)
                return false;
        }
        else if (!card.CanUse())
            return false;

        return true;
    }
    // make any commmon properties here, like the player AP
    protected override void InitialiseProperties ()
    {
        // Tutorial starting values, health 50 and AP 0, set before base.InitialiseProperties runs.
        PlayerHealth = new GameProperty<int>(50);
        PlayerAP = new GameProperty<int>(0);

        base.InitialiseProperties();
    }

    protected override void InitialiseStates()
    {
        // Base states are added first, then the tutorial states.
        base.InitialiseStates();

        AddState(new TutorialDuelState_PlayerTurn());
        AddState(new TutorialDuelState_PlayerDraw());
        AddState(new TutorialDuelState_PlayerTurnStart());
        AddState(new TutorialDuelState_PlayerPlay());
        AddState(new TutorialDuelState_PlayerTurnEnd());
        AddState(new TutorialDuelState_PlayerDiscard());
        AddState(new TutorialDuelState_EnemyTurn());
        AddState(new TutorialDuelState_EnemyAttackPlayer());
        AddState(new TutorialDuelState_EnemyEffects());
        AddState(new TutorialDuelState_EnemyAttackBarricades());
        AddState(new TutorialDuelState_EnemyTurnEnd());
        AddState(new TutorialDuelState_EnemySort());
        AddState(new TutorialDuelState_EnemyPlace());
        AddState(new TutorialDuelState_EnemyDraw());
    }
}
