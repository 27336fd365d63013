using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Shows one fight: who attacks whom and the outcome. StartFight resolves the fight and keeps the
/// overlay up for displayTime of scaled time, Blocking meanwhile, then hides it.
/// </summary>
public class FightOverlay : MonoBehaviour {
	[SerializeField] Text attackerText;
	[SerializeField] Text defenderText;
	[SerializeField] Text resultText;
	[SerializeField] float displayTime = 1f;

	public static FightOverlay Current { get; private set; }

	public bool Blocking { get; private set; }

	void Awake () {
		Current = this;
		gameObject.SetActive (false);
	}

	void OnDestroy () {
		if (Current == this) {
			Current = null;
		}
	}

	public void StartFight (Fight fight) {
		gameObject.SetActive (true);
		Blocking = true;

		attackerText.text = fight.Attacker.Title;
		defenderText.text = fight.Defender.Title;

		fight.Resolve ();

		resultText.text = fight.Deadly ? "Killed" : (fight.Damage > 0 ? fight.Damage + " damage" : "No damage");

		StartCoroutine (Display ());
	}

	IEnumerator Display () {
		yield return new WaitForSeconds (displayTime);
		Blocking = false;
		gameObject.SetActive (false);
	}
}
