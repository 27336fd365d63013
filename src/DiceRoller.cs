using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows an enemy's placement roll, its modifier and whether it succeeded, for displayTime of
/// scaled time at most. Skip ends the display early; SkipInstant hides it at once.
/// </summary>
public class DiceRoller : MonoBehaviour {
	[SerializeField] Text rollText;
	[SerializeField] float displayTime = 3f;

	public static DiceRoller Current { get; private set; }

	void Awake () {
		Current = this;
		gameObject.SetActive (false);
	}

	void OnDestroy () {
		if (Current == this) {
			Current = null;
		}
	}

	/// <summary>
	/// E.g. roll 4 with modifier -1 shows "Roll 4 - 1: Success".
	/// </summary>
	public void ShowRoll (int roll, int modifier, bool success) {
		gameObject.SetActive (true);
		StopAllCoroutines ();

		string mod = (modifier == 0) ? "" : ((modifier > 0) ? " + " + modifier : " - " + (-modifier));
		rollText.text = "Roll " + roll + mod + ": " + (success ? "Success" : "Fail");

		StartCoroutine (Display ());
	}

	IEnumerator Display () {
		yield return new WaitForSeconds (displayTime);
		gameObject.SetActive (false);
	}

	public void Skip () {
		SkipInstant ();
	}

	public void SkipInstant () {
		StopAllCoroutines ();
		gameObject.SetActive (false);
	}
}
