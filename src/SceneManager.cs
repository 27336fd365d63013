using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One per scene; the newest scene's manager is Current (an additively loaded scene has none).
/// It switches the scene's UI groups by state name, reports when the scene's ShelterBehaviours
/// have all started, holds the scene's faders and the roots of additively loaded scenes, and
/// initialises the scene's dialogs.
/// </summary>
public class SceneManager : MonoBehaviour {
	/// <summary>
	/// Objects shown while the UI state is one of states, hidden otherwise.
	/// </summary>
	[Serializable]
	public class UIGroup {
		public string[] states;
		public GameObject[] objects;
	}

	[SerializeField] UIGroup[] uiGroups;
	// Applied in Start when set; otherwise the groups keep their state until the first SetUIState.
	[SerializeField] string initialUIState;
	[SerializeField] Fader[] faders;
	[SerializeField] CampaignOptions campaignOptions;
	[SerializeField] SettingsHandler settingsHandler;
	[SerializeField] ConfirmResetHandler confirmResetHandler;
	[SerializeField] TurnOptionsHandler turnOptionsHandler;

	int loading;
	int pending;
	bool settled;
	Dictionary<string, GameObject> sceneRoots = new Dictionary<string, GameObject> ();

	public static SceneManager Current { get; private set; }

	public string CurrentUIState { get; private set; }

	public Fader[] Faders {
		get { return faders; }
	}

	/// <summary>
	/// Root objects of the additively loaded scenes, by name, e.g. "Map", "DeckBuilder", "Allies".
	/// </summary>
	public Dictionary<string, GameObject> SceneRoots {
		get { return sceneRoots; }
	}

	/// <summary>
	/// True once every registered ShelterBehaviour has run DeferredStart. A frame passes after
	/// Start first, so behaviours starting alongside this manager are counted.
	/// </summary>
	public bool Loaded {
		get { return settled && pending == 0; }
	}

	public bool AllAssetsLoaded {
		get { return settled && loading == 0; }
	}

	void Awake () {
		Current = this;
	}

	void OnDestroy () {
		if (Current == this) {
			Current = null;
		}
	}

	void Start () {
		// No dialog's Initialise reads another dialog, so the order is free.
		if (confirmResetHandler != null) {
			confirmResetHandler.Initialise ();
		}
		if (settingsHandler != null) {
			settingsHandler.Initialise ();
		}
		if (campaignOptions != null) {
			campaignOptions.Initialise ();
		}
		if (turnOptionsHandler != null) {
			turnOptionsHandler.Initialise ();
		}

		if (!string.IsNullOrEmpty (initialUIState)) {
			SetUIState (initialUIState);
		}

		StartCoroutine (Settle ());
	}

	IEnumerator Settle () {
		yield return null;
		settled = true;
	}

	public void RegisterLoading () {
		loading++;
		pending++;
	}

	public void AssetsLoaded () {
		loading--;
	}

	public void DeferredStartDone () {
		pending--;
	}

	/// <summary>
	/// Shows the groups listed for state and hides the rest; a null or unknown state hides all.
	/// </summary>
	public void SetUIState (string state) {
		CurrentUIState = state;
		if (uiGroups == null) {
			return;
		}
		// Hiding comes first, so an object in a shown group stays shown.
		foreach (UIGroup group in uiGroups) {
			if (state == null || Array.IndexOf (group.states, state) < 0) {
				foreach (GameObject obj in group.objects) {
					obj.SetActive (false);
				}
			}
		}
		foreach (UIGroup group in uiGroups) {
			if (state != null && Array.IndexOf (group.states, state) >= 0) {
				foreach (GameObject obj in group.objects) {
					obj.SetActive (true);
				}
			}
		}
	}
}
