/*
 * Runs a tutorial that only explains and never lets the player act. After the first PlayerPlay it
 * plays a fixed slideshow of card previews about zombie stacks. It shows a full stack of five and
 * then swaps previews to show four and then one left after different weapons attack. One bool
 * stands in for a state enum because the script has only one wait. CanSelectCard always refuses,
 * and every handler is empty except HandleEnterDuelState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DuelTutorialStack : DuelTutorial
{
    const int CaptionStacking = 0;
    const int CaptionZombie = 1;
    const int CaptionTrait = 2;
    const int CaptionFullStack = 3;
    const int CaptionStackIcon = 4;
    const int CaptionAttackWithStandard = 5;
    const int CaptionOnlyOne = 6;
    const int CaptionKillStackTrait = 7;
    const int CaptionStenGun = 8;
    const int Caption3Removed = 9;
    const int CaptionThatsIt = 10;

    const int ArrowIcon4 = 11;
    const int ArrowTraits = 12;
    const int ArrowTraitsRotated = 13;

    const int Background = 14;

    const int CardRat = 0;
    const int CardRatStack5 = 1;
    const int CardRatStack4 = 2;
    const int CardRatStack1 = 3;
    const int CardChildRat1 = 4;
    const int CardChildRat2 = 5;
    const int CardChildRat3 = 6;
    const int CardChildRat4 = 7;
    const int CardHuntingRifle = 8;
    const int CardStenGun = 9;

    const int GlowTopLeft = 0;
    const int GlowTopRight = 1;
    const int GlowBottomLeft = 2;
    const int GlowBottomRight = 3;
    const int GlowHealth = 4;
    const int GlowAP = 5;

    /// <summary>
    /// True until HandleEnterDuelState sees PlayerPlay.
    /// </summary>
    bool waitingForTurn;

    protected override IEnumerator ShowTutorial()
    {
        DuelManager.Instance.InspectEnabled = false;

        waitingForTurn = true;
        while (waitingForTurn)
            yield return null;

        faders[CaptionStacking].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(4, false));
        faders[CaptionStacking].Visible = false;

        // zombie info
        faders[Background].Visible = true;
        cards[CardRat].Visible = true;

        faders[CaptionZombie].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(3, false));

        faders[CaptionTrait].Visible = true;
        faders[ArrowTraits].Visible = true;
        cards[CardRat].PulseTraits.Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));
        cards[CardRat].PulseTraits.Stop();

        // HideAll also removes the background, so the next step shows it again.
        HideAll();

        // zombie stacks
        faders[Background].Visible = true;
        // A full stack is the CardRatStack5 preview plus four child rat previews shown next to it.
        cards[CardRatStack5].Visible = true;
        cards[CardChildRat1].Visible = true;
        cards[CardChildRat2].Visible = true;
        cards[CardChildRat3].Visible = true;
        cards[CardChildRat4].Visible = true;

        faders[CaptionFullStack].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));
        faders[CaptionFullStack].Visible = false;

        faders[CaptionStackIcon].Visible = true;
        faders[ArrowIcon4].Visible = true;
        cards[CardRatStack5].PulseIcons[3].Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));
        cards[CardRatStack5].PulseIcons[3].Stop();
        faders[CaptionStackIcon].Visible = false;
        faders[ArrowIcon4].Visible = false;

        // rifle attacks
        cards[CardHuntingRifle].Visible = true;
        faders[CaptionAttackWithStandard].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));
        cards[CardHuntingRifle].Visible = false;
        faders[CaptionAttackWithStandard].Visible = false;

        // swap to smaller stack
        cards[CardRatStack5].Visible = false;
        cards[CardChildRat4].Visible = false;
        cards[CardRatStack4].Visible = true;

        faders[CaptionOnlyOne].Visible = true;
        faders[ArrowIcon4].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));
        faders[CaptionOnlyOne].Visible = false;
        faders[ArrowIcon4].Visible = false;

        // sten gun attack
        cards[CardStenGun].Visible = true;

        faders[CaptionKillStackTrait].Visible = true;
        faders[ArrowTraitsRotated].Visible = true;
        cards[CardStenGun].PulseTraits.Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(4, false));
        cards[CardStenGun].PulseTraits.Stop();

        faders[CaptionStenGun].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));
        cards[CardStenGun].Visible = false;
        faders[CaptionKillStackTrait].Visible = false;
        faders[CaptionStenGun].Visible = false;
        faders[ArrowTraitsRotated].Visible = false;

        // After the Sten gun, the three remaining children are hidden and the 4-stack preview is
        // replaced with a 1-stack: 4 − 3 = 1, matching the caption about three removed.
        cards[CardRatStack4].Visible = false;
        cards[CardChildRat3].Visible = false;
        cards[CardChildRat2].Visible = false;
        cards[CardChildRat1].Visible = false;

        cards[CardRatStack1].Visible = true;
        faders[Caption3Removed].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));
        faders[Caption3Removed].Visible = false;
        cards[CardRatStack1].Visible = false;
        faders[Background].Visible = false;

        // thats it
        faders[CaptionThatsIt].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20, true));

        DuelManager.Instance.InspectEnabled = true;
        DuelManager.Instance.DuelAction_CheckSelectableCards(.5f);
    }


    /// <summary>
    /// Nothing is ever selectable, since this tutorial only explains.
    /// </summary>
    public override bool CanSelectCard(string title, CardSlot slot)
    {
        return false;
    }

    public override void HandleEnterDuelState(string title)
    {
        // Only the first PlayerPlay matters, because the flag is never set to true again after the
        // opening wait.
        if (waitingForTurn && title == "PlayerPlay")
            waitingForTurn = false;
    }

    /// <summary>
    /// Button, cancel and selection input don't affect this script.
    /// </summary>
    public override void HandleButtonPress()
    {
        
    }

    public override void HandleCancelPress()
    {
        
    }

    public override void HandleSelectFromTable(string title, CardSlot slot)
    {
        
    }

    public override void HandleSelectFromHand(string title)
    {
        
    }
}
