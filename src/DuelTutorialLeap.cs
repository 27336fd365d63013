/*
 * Runs a second scripted tutorial. It waits for the player's turn, explains a zombie card and its
 * trait, then returns play to the player through an enemy turn. Afterward it prompts the player to
 * use the one card "Chain Lock" from the hand. It uses the same handshake as the basic tutorial:
 * the coroutine sets state, loops, and a Handle override ends the wait. HasControl is switched off
 * while the player plays freely; while it is off, TutorialBasicDuel.IsPlayerCardValid uses its
 * normal rules instead of CanSelectCard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class DuelTutorialLeap : DuelTutorial
{
    const int CaptionMomentum = 0;
    const int CaptionZombieHound = 1;
    const int CaptionTrait = 2;
    const int CaptionWait = 3;
    const int CaptionDeployedPosition = 4;
    const int CaptionWatchForOpen = 5;
    const int CaptionKilledOrUnfilled = 6;
    const int CaptionMelee = 7;
    const int CaptionMeleeUse = 8;
    const int CaptionTryIt = 9;
    const int CaptionThatsAll = 10;

    const int ArrowTraits = 11;

    const int Background = 12;

    const int CardZombieHound = 0;

    const int GlowTopLeft = 0;
    const int GlowTopRight = 1;
    const int GlowBottomLeft = 2;
    const int GlowBottomRight = 3;
    const int GlowHealth = 4;
    const int GlowAP = 5;

    /// <summary>
    /// Melee is the only step in which any card can be selected.
    /// </summary>
    enum State
    {
        Dialog,
        WaitingForTurn,
        Melee
    }

    State state;

    protected override IEnumerator ShowTutorial()
    {
        DuelManager.Instance.InspectEnabled = false;

        // HandleEnterDuelState sets Dialog when the duel reaches PlayerPlay.
        state = State.WaitingForTurn;
        while (state == State.WaitingForTurn)
            yield return null;

        faders[CaptionMomentum].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(4, false));
        faders[CaptionMomentum].Visible = false;

        // zombie info
        faders[Background].Visible = true;
        cards[CardZombieHound].Visible = true;

        faders[CaptionZombieHound].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(2, false));

        faders[CaptionTrait].Visible = true;
        faders[ArrowTraits].Visible = true;
        cards[CardZombieHound].PulseTraits.Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));
        cards[CardZombieHound].PulseTraits.Stop();

        faders[CaptionZombieHound].Visible = false;
        faders[CaptionTrait].Visible = false;
        faders[ArrowTraits].Visible = false;
        cards[CardZombieHound].Visible = false;
        faders[Background].Visible = false;

        faders[CaptionWait].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));
        faders[CaptionWait].Visible = false;

        // The player plays freely with normal card rules until the duel reaches EnemyTurn, when
        // HandleEnterDuelState sets HasControl back to true. The wait ends at the next PlayerPlay.
        BlockInput = false;
        HasControl = false;
        state = State.WaitingForTurn;
        while (state == State.WaitingForTurn)
            yield return null;

        // zombie attacks..
        SceneManager.Current.SetUIState("none");
        BlockInput = true;
        // Sets HasControl to true again, so CanSelectCard decides selection during the captions
        // that follow.
        HasControl = true;

        faders[CaptionDeployedPosition].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(4, false));

        faders[CaptionWatchForOpen].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(3, false));

        faders[CaptionKilledOrUnfilled].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));

        faders[CaptionDeployedPosition].Visible = false;
        faders[CaptionWatchForOpen].Visible = false;
        faders[CaptionKilledOrUnfilled].Visible = false;

        // melee
        faders[CaptionMelee].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(3, false));

        faders[CaptionMeleeUse].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(4, false));

        faders[CaptionTryIt].Visible = true;
        glows.Show(GlowBottomRight);
     
        SceneManager.Current.SetUIState("tuteHand");
        BlockInput = false;
        // Only "Chain Lock" is selectable. A table selection ends the step, and cancel re-shows
        // the hand glow.
        state = State.Melee;

        while (state == State.Melee)
            yield return null;

        BlockInput = true;

        // The short pauses around the IsBlocking wait give the duel time to start and then settle
        // its actions before the final caption.
        yield return new WaitForSeconds(0.5f);

        // wait for zombie to die or be removed from the table
       
        while (DuelManager.Instance.IsBlocking)
            yield return null;

        yield return new WaitForSeconds(0.5f);

        faders[CaptionThatsAll].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));

        // Unlike the basic tutorial, this one sets the play UI state explicitly when it finishes.
        SceneManager.Current.SetUIState("play");
        DuelManager.Instance.InspectEnabled = true;
        DuelManager.Instance.DuelAction_CheckSelectableCards(.5f);
    }

    public override bool CanSelectCard(string title, CardSlot slot)
    {
        if (state == State.Melee && title == "Chain Lock")
            return true;

        return false;
    }

    /// <summary>
    /// Outside Melee, the layout comes from the current duel state's DefaultUIState, so the normal
    /// duel UI shows during the free turn.
    /// </summary>
    public override string GetPreferredUIState()
    {
        switch (state)
        {
            case State.Melee:
                return "tuteHand";

            default:
                return Duel.Current.CurrentStateObject.DefaultUIState;
        }
    }

    public override void HandleCancelPress()
    {
        if (state == State.Melee)
            glows.Show(GlowBottomRight);
    }

    public override void HandleSelectFromTable(string title, CardSlot slot)
    {
        if (state == State.Melee)
            state = State.Dialog;
    }

    /// <summary>
    /// Ignored unless the script is waiting for a turn. EnemyTurn only gives control back to the
    /// tutorial; PlayerPlay ends the wait.
    /// </summary>
    public override void HandleEnterDuelState(string title)
    {
        if (state == State.WaitingForTurn)
        {
            switch (title)
            {
                case "PlayerPlay":
                    state = State.Dialog;
                    break;

                case "EnemyTurn":
                    HasControl = true;
                    break;
            }
        }    
    }

    public override void HandleSelectFromHand(string title)
    {
        
    }

    /// <summary>
    /// Only clears overlays and never changes state, so a button press can't skip a wait for a
    /// turn.
    /// </summary>
    public override void HandleButtonPress()
    {
        HideAll();
    }

    
}
