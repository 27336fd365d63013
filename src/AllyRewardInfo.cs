/*
 * Keeps one instance alive across scene loads to hand the next scene and the ally pack paths to
 * AllyInfo; later duplicates destroy themselves.
 */
using UnityEngine;

public class AllyRewardInfo : MonoBehaviour {

	public string nextScene;

	[UnityAsset (typeof(CardPack), "asset")]
	public string[] allies;

	public static AllyRewardInfo Current {get; private set;}



	void Awake () {
		if (Current != null) {
			Destroy (gameObject);
		}
		else {
			Current = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	void OnDestroy () {
		if (this == Current) {
			Current = null;
		}
	}
}
