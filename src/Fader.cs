using UnityEngine;

/// <summary>
/// Shows or hides its target (a child, so the fader's own object stays active). Without a target
/// it shows or hides its own object.
/// </summary>
public class Fader : MonoBehaviour {
	[SerializeField] GameObject target;

	public bool Visible {
		set { (target != null ? target : gameObject).SetActive (value); }
	}
}
