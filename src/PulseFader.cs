using UnityEngine;

/// <summary>
/// Shows or hides a pulsing highlight (its target, or its own object without one).
/// </summary>
public class PulseFader : MonoBehaviour {
	[SerializeField] GameObject target;

	public void Show () {
		(target != null ? target : gameObject).SetActive (true);
	}

	public void Hide () {
		(target != null ? target : gameObject).SetActive (false);
	}
}
