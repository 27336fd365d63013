/*
 * Runs the first duel tutorial as one coroutine. ShowTutorial shows captions, arrows, glows and
 * enlarged card previews in a fixed order. Where the player must act, it opens input, writes a
 * waiting value into the state field and yields each frame until one of the Handle overrides
 * writes a different value. CanSelectCard and GetPreferredUIState read that same field to allow
 * only one card title per step and to pick the UI layout. At the end it turns inspection and
 * discarding back on and asks the duel to recheck which cards are selectable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DuelTutorialBasic : DuelTutorial
{
    /// <summary>
    /// Indices into the inherited faders collection: captions 0–35, arrows 36–45 and the dimming
    /// background 46. Each value must match the position of its fader.
    /// </summary>
    const int CaptionWelcome = 0;
    const int CaptionNavigate = 1;
    const int CaptionPinchDrag = 2;
    const int CaptionTryNavigating = 3;
    const int CaptionPlayerHealth = 4;
    const int CaptionPlayerAP = 5;
    const int CaptionYourTurn = 6;
    const int CaptionNeedGuns = 7;
    const int CaptionHand = 8;
    const int CaptionGunInfo = 9;
    const int CaptionAPCost = 10;
    const int CaptionCostToFire = 11;
    const int CaptionDamage = 12;
    const int CaptionAmmo = 13;
    const int CaptionTraits = 14;
    const int CaptionNeedMore = 15;
    const int CaptionHandRepeat = 16;
    const int CaptionModdedInfo = 17;
    const int CaptionDamageMod = 18;
    const int CaptionTraitsRemoved = 19;
    const int CaptionPlusMinus = 20;
    const int CaptionEndTurn = 21;
    const int CaptionDiscard = 22;
    const int CaptionBackOfDeck = 23;
    const int CaptionCancelDiscard = 24;
    const int CaptionZombieInfo = 25;
    const int CaptionRollCost = 26;
    const int CaptionLeftToRight = 27;
    const int CaptionZombieOCD = 28;
    const int CaptionHealth = 29;
    const int CaptionExtraDamage = 30;
    const int CaptionAttackZombie = 31;
    const int CaptionStillHaveAP = 32;
    const int CaptionFastForward = 33;
    const int CaptionFfwdSetting = 34;
    const int CaptionThatsEverything = 35;

    const int ArrowHealth = 36;
    const int ArrowAP = 37;
    const int ArrowBottomRight = 38;
    const int ArrowTopRight = 39;
    const int ArrowPlacement = 40;
    const int ArrowIcon1 = 41;
    const int ArrowIcon2 = 42;
    const int ArrowIcon3 = 43;
    const int ArrowTraits = 44;
    const int ArrowModded = 45;
    const int Background = 46;

    /// <summary>
    /// Indices into cards, the enlarged card previews shown over the dimmed background.
    /// </summary>
    const int CardRifle = 0;
    const int CardRifleModified = 1;
    const int CardHollowPoints = 2;
    const int CardZombie = 3;

    /// <summary>
    /// Indices passed to glows.Show and glows.Hide.
    /// </summary>
    const int GlowTopLeft = 0;
    const int GlowTopRight = 1;
    const int GlowBottomLeft = 2;
    const int GlowBottomRight = 3;
    const int GlowHealth = 4;
    const int GlowAP = 5;

    /// <summary>
    /// Dialog means the coroutine runs on its own. Each other value marks a step that waits for the
    /// player or the duel, and a handler ends that step by writing another value.
    /// </summary>
    enum State
    {
        Dialog,
        PlacingRifle,
        PlacingMod,
        EndTurn,
        Discard,
        Attacking,
        AttackingTarget,
        PlacingPistol,
        WaitForTurn
    }

    /// <summary>
    /// The only link between ShowTutorial and the Handle overrides. The coroutine sets a waiting
    /// value and loops until a handler replaces it, usually with Dialog.
    /// </summary>
    State state;

    protected override IEnumerator ShowTutorial()
    {
        // Stays off for the whole tutorial and is set back to true just before the coroutine ends.
        allowDiscard = false;

        DuelManager.Instance.InspectEnabled = false;

        // Ends when HandleEnterDuelState sees PlayerPlay, or when HandleButtonPress is called
        // while still waiting; either one sets Dialog.
        state = State.WaitForTurn;
        while (state == State.WaitForTurn)
            yield return null;

        SceneManager.Current.SetUIState("none");

        // Hello
        faders[CaptionWelcome].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(3, false));

        // Navigating..
        faders[CaptionNavigate].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(4, false));

        faders[CaptionWelcome].Visible = false;
        faders[CaptionNavigate].Visible = false;

        // Pinch & Drag
        faders[CaptionPinchDrag].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(4f, false));

        // Try Navigating
        faders[CaptionTryNavigating].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(4f, false));

        // let play happen
        BlockInput = false;
        yield return new WaitForSeconds(8);
        BlockInput = true;

        faders[CaptionPinchDrag].Visible = false;
        faders[CaptionTryNavigating].Visible = false;

        // reset to camera to default
        TableCamera tableCamera = TableController.Current.cam;
        // Puts the camera back to fit the table, since free navigation may have left it anywhere.
        tableCamera.MoveToFitExtents();

        yield return new WaitForSeconds(1);

        // Player Health
        faders[CaptionPlayerHealth].Visible = true;
        faders[ArrowHealth].Visible = true;
        glows.Show(GlowHealth);
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        faders[CaptionPlayerHealth].Visible = false;
        faders[ArrowHealth].Visible = false;
        glows.Hide(GlowHealth);

        // Player AP
        faders[CaptionPlayerAP].Visible = true;
        faders[ArrowAP].Visible = true;
        glows.Show(GlowAP);
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        faders[CaptionPlayerAP].Visible = false;
        faders[ArrowAP].Visible = false;
        glows.Hide(GlowAP);

        // your turn
        faders[CaptionYourTurn].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(1f, false));

        // You will need these
        faders[CaptionNeedGuns].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(1f, false));

        // on right
        faders[CaptionHand].Visible = true;
        faders[ArrowBottomRight].Visible = true;
        glows.Show(GlowBottomRight);
        // Set here directly as well as through GetPreferredUIState, which also returns tuteHand
        // while state is PlacingRifle.
        SceneManager.Current.SetUIState("tuteHand");

        BlockInput = false;
        // In PlacingRifle only "Hunting Rifle" passes CanSelectCard, and HandleSelectFromTable
        // sets Dialog when a table selection arrives. HandleCancelPress restores the hand caption,
        // arrow and glow.
        state = State.PlacingRifle;
        while (state == State.PlacingRifle)
            yield return null;

        SceneManager.Current.SetUIState("none");
        BlockInput = true;

        yield return new WaitForSeconds(3);

        faders[Background].Visible = true;

        // The card breakdown dims the table and pulses the part of the rifle preview each caption
        // describes. Every Pulse is stopped before its caption is hidden, so no pulse carries over
        // to the next step.
        cards[CardRifle].Visible = true;

        faders[CaptionGunInfo].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        faders[CaptionGunInfo].Visible = false;

        faders[CaptionAPCost].Visible = true;
        faders[ArrowPlacement].Visible = true;
        cards[CardRifle].PulsePlacement.Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(2f, false));
        cards[CardRifle].PulsePlacement.Stop();

        faders[CaptionCostToFire].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        faders[CaptionAPCost].Visible = false;
        faders[CaptionCostToFire].Visible = false;
        faders[ArrowPlacement].Visible = false;

        faders[CaptionDamage].Visible = true;
        faders[ArrowIcon1].Visible = true;
        // PulseIcons indexes the card's icons: 0 goes with the damage caption, 1 with ammo, and 2
        // with health on the zombie card further down.
        cards[CardRifle].PulseIcons[0].Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        cards[CardRifle].PulseIcons[0].Stop();
        faders[CaptionDamage].Visible = false;
        faders[ArrowIcon1].Visible = false;

        faders[CaptionAmmo].Visible = true;
        faders[ArrowIcon2].Visible = true;
        cards[CardRifle].PulseIcons[1].Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        cards[CardRifle].PulseIcons[1].Stop();
        faders[CaptionAmmo].Visible = false;
        faders[ArrowIcon2].Visible = false;

        faders[CaptionTraits].Visible = true;
        faders[ArrowTraits].Visible = true;
        cards[CardRifle].PulseTraits.Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        cards[CardRifle].PulseTraits.Stop();
        faders[CaptionTraits].Visible = false;
        faders[ArrowTraits].Visible = false;

        cards[CardRifle].Visible = false;
        faders[Background].Visible = false;

        faders[CaptionNeedMore].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(2f, false));

        // Second hand step. Only "Hollow Points" is selectable in PlacingMod, and a table
        // selection ends the wait.
        faders[CaptionHandRepeat].Visible = true;
        faders[ArrowBottomRight].Visible = true;
        glows.Show(GlowBottomRight);
        SceneManager.Current.SetUIState("tuteHand");
        BlockInput = false;
        state = State.PlacingMod;

        while (state == State.PlacingMod)
            yield return null;

        SceneManager.Current.SetUIState("none");
        BlockInput = true;

        yield return new WaitForSeconds(2);

        faders[Background].Visible = true;
        // The modified rifle and the hollow points card are shown side by side to compare with the
        // rifle shown earlier.
        cards[CardRifleModified].Visible = true;
        cards[CardHollowPoints].Visible = true;

        faders[CaptionModdedInfo].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        faders[CaptionModdedInfo].Visible = false;

        faders[CaptionDamageMod].Visible = true;
        faders[ArrowModded].Visible = true;
        cards[CardRifleModified].PulseIcons[0].Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        cards[CardRifleModified].PulseIcons[0].Stop();
        faders[CaptionDamageMod].Visible = false;
        faders[ArrowModded].Visible = false;

        faders[CaptionTraitsRemoved].Visible = true;
        faders[ArrowTraits].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(2f, false));
        faders[CaptionPlusMinus].Visible = true;
        // The traits arrow goes away once the plus/minus caption appears, but both captions stay
        // up until the next long read.
        faders[ArrowTraits].Visible = false;
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        faders[CaptionTraitsRemoved].Visible = false;
        faders[CaptionPlusMinus].Visible = false;

        cards[CardRifleModified].Visible = false;
        cards[CardHollowPoints].Visible = false;
        faders[Background].Visible = false;

        faders[CaptionEndTurn].Visible = true;
        
        // HandleEnterDuelState turns EndTurn into Dialog only when the duel enters PlayerDiscard,
        // so this wait ends at the discard phase, not at the enemy turn.
        SceneManager.Current.SetUIState("tuteEnd");
        glows.Show(GlowTopRight);
        BlockInput = false;
        state = State.EndTurn;
        while (state == State.EndTurn)
            yield return null;

        SceneManager.Current.SetUIState("none");
        BlockInput = true;

        faders[CaptionDiscard].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(2f, false));
        faders[CaptionBackOfDeck].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(2f, false));


        // Nothing can be selected in Discard, because CanSelectCard returns false for it. The wait
        // ends only through HandleCancelPress, which hides everything and sets Dialog.
        faders[CaptionCancelDiscard].Visible = true;
        glows.Show(GlowBottomLeft);
        glows.Show(GlowBottomRight);
        SceneManager.Current.SetUIState("tuteCancel");
        BlockInput = false;
        state = State.Discard;
        while (state == State.Discard)
            yield return null;

        SceneManager.Current.SetUIState("none");
        BlockInput = true;

        // Waits through the enemy turn until the next PlayerPlay before explaining the zombie.
        state = State.WaitForTurn;
        while (state == State.WaitForTurn)
            yield return null;

        // playing zombie
        faders[Background].Visible = true;
        cards[CardZombie].Visible = true;

        faders[CaptionZombieInfo].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        faders[CaptionZombieInfo].Visible = false;

        faders[CaptionRollCost].Visible = true;
        faders[ArrowPlacement].Visible = true;
        cards[CardZombie].PulsePlacement.Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        cards[CardZombie].PulsePlacement.Stop();

        faders[CaptionLeftToRight].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        faders[CaptionZombieOCD].Visible = true;

        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        faders[CaptionRollCost].Visible = false;
        faders[CaptionLeftToRight].Visible = false;
        faders[CaptionZombieOCD].Visible = false;
        faders[ArrowPlacement].Visible = false;

        faders[CaptionHealth].Visible = true;
        faders[ArrowIcon3].Visible = true;
        cards[CardZombie].PulseIcons[2].Pulse();
        yield return StartCoroutine(WaitForSecondsOrInput(3f, false));
        cards[CardZombie].PulseIcons[2].Stop();

        faders[CaptionExtraDamage].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(3f, false));

        faders[CaptionAttackZombie].Visible = true;

        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
        faders[CaptionHealth].Visible = false;
        faders[CaptionExtraDamage].Visible = false;
        faders[CaptionAttackZombie].Visible = false;
        faders[ArrowIcon3].Visible = false;
        cards[CardZombie].Visible = false;
        faders[Background].Visible = false;

        // select rifle, attack zombie
        BlockInput = false;
        state = State.Attacking;
        SceneManager.Current.SetUIState("none");
        // Asks the duel to recheck selectable cards immediately (argument 0), since the allowed
        // titles just changed.
        DuelManager.Instance.DuelAction_CheckSelectableCards(0);

        while (state == State.Attacking || state == State.AttackingTarget)
            yield return null;

        // wait till zombie is dead. Should play on its own
        BlockInput = true;
        // IsBlocking is polled so the attack finishes before the next captions appear.
        while (DuelManager.Instance.IsBlocking)
            yield return null;

        faders[CaptionStillHaveAP].Visible = true;
        faders[ArrowBottomRight].Visible = true;

        // back to placing
        SceneManager.Current.SetUIState("tuteHand");
        glows.Show(GlowBottomRight);

        BlockInput = false;
        // Only "Beretta 92" is selectable in PlacingPistol, and a table selection ends the wait.
        state = State.PlacingPistol;

        while (state == State.PlacingPistol)
            yield return null;

        // wait till pistol hits
        while (DuelManager.Instance.IsBlocking)
            yield return null;

        SceneManager.Current.SetUIState("tuteEnd");
        glows.Show(GlowTopRight);
        // BlockInput is still false from the pistol step, so the player can end the turn. As
        // before, the wait ends when the duel enters PlayerDiscard.
        state = State.EndTurn;

        while (state == State.EndTurn)
            yield return null;

        BlockInput = true;

        SceneManager.Current.SetUIState("tuteFfwd");
        faders[CaptionFastForward].Visible = true;
        faders[CaptionFfwdSetting].Visible = true;
        faders[ArrowTopRight].Visible = true;

        BlockInput = false;
        // The fast-forward captions stay up for 10 seconds or until input, and then HideAll clears
        // every overlay.
        yield return StartCoroutine(WaitForSecondsOrInput(10, false));
        HideAll();

        // go!
        state = State.WaitForTurn;
        while (state == State.WaitForTurn)
            yield return null;

        BlockInput = true;

        faders[CaptionThatsEverything].Visible = true;
        yield return StartCoroutine(WaitForSecondsOrInput(20f, true));

        // hand control back to main game logic
        DuelManager.Instance.InspectEnabled = true;
        allowDiscard = true;
        DuelManager.Instance.DuelAction_CheckSelectableCards(.5f);
    }

    /// <summary>
    /// During the duel state PlayerDiscard, the answer comes from CurrentCast.AllowDiscard whatever
    /// the tutorial state is. Otherwise each waiting state allows one title and every other state
    /// allows none. For example, in Attacking "Hunting Rifle" gives true and "Zombie Bruiser" gives
    /// false until state becomes AttackingTarget.
    /// </summary>
    public override bool CanSelectCard(string title, CardSlot slot)
    {
        // discard
        if (Duel.Current.CurrentState == "PlayerDiscard")
            return CurrentCast.AllowDiscard;

        switch (state)
        {
            case State.PlacingRifle:
                if (title == "Hunting Rifle")
                    return true;
                break;

            case State.PlacingMod:
                if (title == "Hollow Points")
                    return true;
                break;

            case State.PlacingPistol:
                if (title == "Beretta 92")
                    return true;
                break;

            case State.Attacking:
                if (title == "Hunting Rifle")
                    return true;
                break;

            case State.AttackingTarget:
                if (title == "Zombie Bruiser")
                    return true;
                break;
        }

        return false;
    }

    /// <summary>
    /// The three placing states ask for tuteHand. Every other state, including the attack states,
    /// asks for none.
    /// </summary>
    public override string GetPreferredUIState()
    {
        switch (state)
        {
            case State.PlacingRifle:
                return "tuteHand";

            case State.PlacingMod:
                return "tuteHand";

            case State.PlacingPistol:
                return "tuteHand";

            case State.Attacking:
                return "none";

            case State.AttackingTarget:
                return "none";

            default:
                return "none";
        }
    }

    /// <summary>
    /// Always clears the overlays. It advances the script only from WaitForTurn, so in any other
    /// state a press just clears the screen.
    /// </summary>
    public override void HandleButtonPress()
    {
        HideAll();

        if (state == State.WaitForTurn)
            state = State.Dialog;
    }


    public override void HandleCancelPress()
    {
        // While a placing step waits, cancelling points the player back at the hand with the
        // bottom-right glow. Only the rifle step also restores its caption and arrow.
        if (state == State.PlacingRifle ||
            state == State.PlacingMod ||
            state == State.PlacingPistol)
        {
            if (state == State.PlacingRifle)
            {
                faders[CaptionHand].Visible = true;
                faders[ArrowBottomRight].Visible = true;
            }

            glows.Show(GlowBottomRight);
        }

        // The discard step has no card to pick, so cancel is what ends it.
        if (state == State.Discard)
        {
            // restart before card selected
            HideAll();
            state = State.Dialog;
        }

        // Steps back from choosing a target to choosing a weapon. The selectable cards are
        // rechecked immediately so the rifle is selectable again.
        if (state == State.AttackingTarget)
        {
            state = State.Attacking;
            DuelManager.Instance.DuelAction_CheckSelectableCards(0);
            SceneManager.Current.SetUIState("none");
        }
    }

    /// <summary>
    /// A table selection ends the placing and target steps. In Attacking it means the weapon was
    /// picked, so the overlays are hidden and the target choice begins.
    /// </summary>
    public override void HandleSelectFromTable(string title, CardSlot slot)
    {
        switch (state)
        {
            case State.PlacingRifle:
                state = State.Dialog;
                break;

            case State.PlacingMod:
                state = State.Dialog;
                break;

            case State.PlacingPistol:
                state = State.Dialog;
                break;

            case State.AttackingTarget:
                state = State.Dialog;
                break;

            case State.Attacking:
                HideAll();
                state = State.AttackingTarget;
                break;
        }
    }

    /// <summary>
    /// Only two transitions matter here: the duel reaching PlayerPlay ends WaitForTurn, and the
    /// duel reaching PlayerDiscard ends EndTurn. Any other duel state is ignored.
    /// </summary>
    public override void HandleEnterDuelState(string title)
    {
        if (state == State.WaitForTurn &&
            title == "PlayerPlay")
            state = State.Dialog;

        if (state == State.EndTurn &&
            title == "PlayerDiscard")
            state = State.Dialog;
    }

    /// <summary>
    /// Hand selections don't advance this script.
    /// </summary>
    public override void HandleSelectFromHand(string title)
    {    
    }
}
