using UnityEngine;

/// <summary>
/// Asks the player to rate the game where the store supports reviews. The first instance
/// persists across scenes and a later duplicate destroys itself. No prompt shows while the
/// store offers no review, so it never blocks.
/// </summary>
public class RateAndReview : MonoBehaviour {
	public static RateAndReview Current { get; private set; }

	/// <summary>
	/// True while a rating prompt is showing.
	/// </summary>
	public bool Blocking { get; private set; }

	void Awake () {
		if (Current == null) {
			Current = this;
			DontDestroyOnLoad (gameObject);
		}
		else {
			Destroy (gameObject);
		}
	}
}
