using System.Collections;
using UnityEngine;

/// <summary>
/// Duel tutorial about armour.
/// </summary>
public class DuelTutorialArmour : DuelTutorial
{
	/// <summary>
	/// These index the faders array, so they must match its order in the scene.
	/// </summary>
	private const int CaptionAbout = 0;
	private const int CaptionZomBull = 1;
	private const int CaptionArmour = 2;
	private const int CaptionArmourEffect = 3;
	private const int CaptionPiercing = 4;
	private const int CaptionRifle = 5;
	private const int CaptionPiercingTrait = 6;
	private const int CaptionCarefulModding = 7;
	private const int CaptionRemovePiercing = 8;
	private const int CaptionBarricades = 9;
	private const int CaptionZombiesToo = 10;

	private const int ArrowIcon2 = 11;
	private const int ArrowTraits = 12;
	private const int Background = 13;

	/// <summary>
	/// These index the cards array.
	/// </summary>
	private const int CardZomBull = 0;
	private const int CardRifle = 1;
	private const int CardHollowPoints = 2;

	/// <summary>
	/// These glow indexes are not referenced in this class.
	/// </summary>
	private const int GlowTopLeft = 0;
	private const int GlowTopRight = 1;
	private const int GlowBottomLeft = 2;
	private const int GlowBottomRight = 3;
	private const int GlowHealth = 4;
	private const int GlowAP = 5;

	private bool waitingForTurn;

	/// <summary>
	/// Shows the tutorial.
	/// </summary>
	/// <returns>An IEnumerator.</returns>
	protected override IEnumerator ShowTutorial()
	{
		// Block inspecting.
		DuelManager.Instance.InspectEnabled = false;

		// Wait for the start of the turn.
		waitingForTurn = true;
		// Released by HandleEnterDuelState once the PlayerPlay state begins.
		while (waitingForTurn)
		{
			yield return null;
		}

		// Fade In
		faders[CaptionAbout].Visible = true;

		// Wait for 4 seconds.
		yield return StartCoroutine(WaitForSecondsOrInput(4, false));

		// Hide text.
		faders[CaptionAbout].Visible = false;

		// Display the ZomBull card.
		faders[Background].Visible = true;
		cards[CardZomBull].Visible = true;
		faders[CaptionZomBull].Visible = true;

		// Wait for 20 seconds for input.
		yield return StartCoroutine(WaitForSecondsOrInput(20, true));

		// Hide the caption.
		faders[CaptionZomBull].Visible = false;

		// Show Armour.
		faders[CaptionArmour].Visible = true;

		// Show the arrow.
		faders[ArrowIcon2].Visible = true;

		// Pulse the armour icon.
		cards[CardZomBull].PulseIcons[1].Pulse();

		yield return StartCoroutine(WaitForSecondsOrInput(2, false));

		// Stop pulsing the armour icon.
		cards[CardZomBull].PulseIcons[1].Stop();

		// Show Armour rule.
		faders[CaptionArmourEffect].Visible = true;

		// Explain while arrow is there for a bit.
		yield return StartCoroutine(WaitForSecondsOrInput(3, false));

		// Show pierce icon.
		faders[CaptionPiercing].Visible = true;

		// Wait for 20 seconds for input.
		yield return StartCoroutine(WaitForSecondsOrInput(20, true));

		// Clears the captions, the arrow and the card before the next card is shown.
		HideAll();

		// Display rifle card.
		faders[Background].Visible = true;
		cards[CardRifle].Visible = true;

		// Show Rifle.
		faders[CaptionRifle].Visible = true;

		// Wait for 20 seconds for input.
		yield return StartCoroutine(WaitForSecondsOrInput(20, true));
		faders[CaptionRifle].Visible = false;

		// Show Piercing
		faders[CaptionPiercingTrait].Visible = true;

		// Show the arrow.
		faders[ArrowTraits].Visible = true;

		// Pulse the traits
		cards[CardRifle].PulseTraits.Pulse();

		// Wait for 20 seconds for input.
		yield return StartCoroutine(WaitForSecondsOrInput(20, true));

		// Stop pulsing the traits.
		cards[CardRifle].PulseTraits.Stop();

		HideAll();

		// Show the hollow points card.
		faders[Background].Visible = true;
		cards[CardHollowPoints].Visible = true;

		// Show modding.
		faders[CaptionCarefulModding].Visible = true;

		yield return StartCoroutine(WaitForSecondsOrInput(2, false));

		// Show pierce removal.
		faders[CaptionRemovePiercing].Visible = true;

		faders[ArrowTraits].Visible = true;

		// Pulse the traits
		cards[CardHollowPoints].PulseTraits.Pulse();

		// Wait for 20 seconds for input.
		yield return StartCoroutine(WaitForSecondsOrInput(20, true));

		// Stop pulsing the traits.
		cards[CardHollowPoints].PulseTraits.Stop();

		HideAll();

		// Show barricades.
		faders[CaptionBarricades].Visible = true;
		yield return StartCoroutine(WaitForSecondsOrInput(2, false));

		// Show zombies too.
		faders[CaptionZombiesToo].Visible = true;

		// Wait for 20 seconds for input.
		yield return StartCoroutine(WaitForSecondsOrInput(20, true));

		// Can inspect again!
		DuelManager.Instance.InspectEnabled = true;

		// Recomputes which cards are selectable, after a delay, since inspection was off during
		// the tutorial.
		DuelManager.Instance.DuelAction_CheckSelectableCards(0.5f);
	}
	#region Abstract methods implementation

	/// <summary>
	/// Determines whether this instance can select card.
	/// </summary>
	/// <returns><c>true</c> if this instance can select card; otherwise, <c>false</c>.</returns>
	public override bool CanSelectCard(string title, CardSlot slot)
	{
		// This tutorial never allows a card to be selected.
		return false;
	}

	/// <summary>
	/// Handles the button press.
	/// </summary>
	public override void HandleButtonPress()
	{
	}

	/// <summary>
	/// Handles the cancel press.
	/// </summary>
	public override void HandleCancelPress()
	{
	}

	/// <summary>
	/// Handles selection from the table.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="slot">Slot.</param>
	public override void HandleSelectFromTable(string title, CardSlot slot)
	{
	}

	/// <summary>
	/// Handles the entering of a new duel state.
	/// </summary>
	/// <param name="title">Current duel state name.</param>
	public override void HandleEnterDuelState(string title)
	{
		// Only the first PlayerPlay entry after the wait starts has any effect.
		if (waitingForTurn && (title == "PlayerPlay"))
		{
			waitingForTurn = false;
		}
	}

	/// <summary>
	/// Handles selection from the hand.
	/// </summary>
	/// <param name="title">Title.</param>
	public override void HandleSelectFromHand(string title)
	{
	}
	#endregion
}
