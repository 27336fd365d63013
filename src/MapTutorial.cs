/*
 * Map-screen tutorial that runs only on the first visit, when map progress is 0. It steps through
 * captions and pin graphics by indexing the inherited faders array. Each step waits a fixed time
 * or until the player presses to continue, and the 20-second waits also show the continue prompt.
 * The constants are fader slots, so the faders array must be ordered to match them. The menu
 * button opens campaign options instead of advancing a step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class MapTutorial : Tutorial
{
	const int CaptionWelcome = 0;
	const int CaptionCampaignScreen = 1;
	const int CaptionInvestigate = 2;
	const int CaptionDeckBuilderAndAllies = 3;
	const int CaptionLocations = 4;
	const int CaptionGreenPin = 5;
	const int CaptionBluePin = 6;
	const int CaptionRedPin = 7;
	const int CaptionTutorialLocations = 8;
	const int CaptionComplete = 9;

	const int SpatterGreen = 10;
	const int SpatterBlue = 11;
	const int SpatterRed = 12;
	const int PinGreen = 13;
	const int PinBlue = 14;
	const int PinRed = 15;
	const int Background = 16;

	protected override IEnumerator ShowTutorial()
	{
		// On any later visit nothing is shown; the base wrapper still blocks input until the scene
		// loads and then finishes.
		if (TutorialMap.Current.Progress == 0)
		{
			yield return StartCoroutine(WaitForSecondsOrInput(1f));

			faders[CaptionWelcome].Visible = true;

			yield return StartCoroutine(WaitForSecondsOrInput(4f));

			faders[CaptionWelcome].Visible = false;
			faders[CaptionCampaignScreen].Visible = true;

			yield return StartCoroutine(WaitForSecondsOrInput(2f));

			faders[CaptionInvestigate].Visible = true;

			yield return StartCoroutine(WaitForSecondsOrInput(2f));

			faders[CaptionDeckBuilderAndAllies].Visible = true;

			yield return StartCoroutine(WaitForSecondsOrInput(20f, true));

			// Clears the opening captions before the location pins are introduced one colour at a
			// time.
			HideAll();

			// Location explanation part 1
			faders[CaptionLocations].Visible = true;

			yield return StartCoroutine(WaitForSecondsOrInput(3f));

			faders[CaptionGreenPin].Visible = true;
			faders[SpatterGreen].Visible = true;
			faders[PinGreen].Visible = true;

			yield return StartCoroutine(WaitForSecondsOrInput(2f));

			faders[CaptionBluePin].Visible = true;
			faders[SpatterBlue].Visible = true;
			faders[PinBlue].Visible = true;

			yield return StartCoroutine(WaitForSecondsOrInput(3f));

			faders[CaptionRedPin].Visible = true;
			faders[SpatterRed].Visible = true;
			faders[PinRed].Visible = true;

			yield return StartCoroutine(WaitForSecondsOrInput(20f, true));

			HideAll();

			// Location explanation part 2
			faders[CaptionTutorialLocations].Visible = true;

			yield return StartCoroutine(WaitForSecondsOrInput(2f));

			faders[CaptionComplete].Visible = true;

			yield return StartCoroutine(WaitForSecondsOrInput(20f, true));
		}
	}

	/// <summary>
	/// This overrides the base behaviour, in which the menu button advances the tutorial; here it
	/// opens the campaign options when they exist.
	/// </summary>
	public override void OnMenuButton(BaseEventData eventData)
	{
		if (CampaignOptions.Current != null)
		{
			CampaignOptions.Current.Show();
		}
	}

	/// <summary>
	/// Parameterless form of the same action, callable where no event data is at hand.
	/// </summary>
	public void OnMenuButton()
	{
		if (CampaignOptions.Current != null)
		{
			CampaignOptions.Current.Show();
		}
	}
}
