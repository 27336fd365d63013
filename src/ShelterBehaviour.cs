using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the behaviours that load before they start. Start runs LoadAssets as a coroutine,
/// waits until every ShelterBehaviour of the scene has loaded its assets, then calls
/// DeferredStart; OnUpdate runs each frame only after that. The scene's SceneManager counts
/// them, so its Loaded turns true once all have started.
/// </summary>
public class ShelterBehaviour : MonoBehaviour {
	bool deferredStarted;

	void Start () {
		StartCoroutine (StartSequence ());
	}

	IEnumerator StartSequence () {
		SceneManager manager = SceneManager.Current;
		if (manager != null) {
			manager.RegisterLoading ();
		}

		yield return StartCoroutine (LoadAssets ());

		// DeferredStart may use what another behaviour loaded, e.g. CardStackView reads the
		// duel's decks, so it waits for the whole scene.
		if (manager != null) {
			manager.AssetsLoaded ();
			while (!manager.AllAssetsLoaded) {
				yield return null;
			}
		}

		DeferredStart ();
		deferredStarted = true;

		if (manager != null) {
			manager.DeferredStartDone ();
		}
	}

	void Update () {
		if (deferredStarted) {
			OnUpdate ();
		}
	}

	protected virtual IEnumerator LoadAssets () {
		yield break;
	}

	protected virtual void DeferredStart () {}

	protected virtual void OnUpdate () {}
}
