/*
 * Pause-style options dialog kept as a single instance in Current: Show saves the focused control,
 * the scene UI state and the time scale, then freezes time, and Hide restores all three.
 * Initialise must run before Current is usable, and a second instance destroys itself. Every close
 * path, including cancel, menu and pause buttons, goes through Hide.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CampaignOptions : MonoBehaviour, ICancelHandler, IPauseButtonHandler, IMenuButtonHandler {
	[SerializeField]
	Toggle toggleLockedPins;
	[SerializeField]
	Toggle toggleCompletePins;

	[SerializeField]
	GameObject initialSelection;

	string state;
	float timeScale;
	GameObject selection;

	public static CampaignOptions Current { get; private set; }

	public void Initialise() {
		if (Current != null && Current != this) {
			Destroy(gameObject);
			return;
		}
		Current = this;
		gameObject.SetActive(false);
	}

	void OnDestroy() {
		if (Current == this) {
			Current = null;
		}
	}

	/// <summary>
	/// The pin settings belong to the current map and read as false when no map exists.
	/// </summary>
	public bool ShowLockedPins {
		get { return (Map.Current != null) ? Map.Current.ShowLockedPins : false; }
		set { if (Map.Current != null) Map.Current.ShowLockedPins = value; }
	}

	public bool ShowCompletePins {
		get { return (Map.Current != null) ? Map.Current.ShowCompletePins : false; }
		set { if (Map.Current != null) Map.Current.ShowCompletePins = value; }
	}

	public void Show() {
		gameObject.SetActive(true);

		// The previously selected control is kept so Hide can return focus to it.
		selection = EventSystem.current.currentSelectedGameObject;
		EventSystem.current.SetSelectedGameObject(initialSelection);

		if (Map.Current != null) {
			toggleLockedPins.isOn = Map.Current.ShowLockedPins;
			toggleLockedPins.interactable = true;
			toggleCompletePins.isOn = Map.Current.ShowCompletePins;
			toggleCompletePins.interactable = true;
		}
		else {
			// Without a map the pin toggles are shown off and disabled.
			toggleLockedPins.isOn = false;
			toggleLockedPins.interactable = false;
			toggleCompletePins.isOn = false;
			toggleCompletePins.interactable = false;
		}

		if (SceneManager.Current != null) {
			state = SceneManager.Current.CurrentUIState;
			SceneManager.Current.SetUIState("none");
		}

		// Time stops while the dialog is open; Hide restores this saved value.
		timeScale = Time.timeScale;
		Time.timeScale = 0.0f;
	}

	void Hide() {
		gameObject.SetActive(false);

		if (state != null) {
			SceneManager.Current.SetUIState(state);
		}

		Time.timeScale = timeScale;
		EventSystem.current.SetSelectedGameObject(selection);
	}

	public void HandleExit() {
		Application.LoadLevel("SceneExit");
	}

	public void HandleSettings() {
		Hide();
		SettingsHandler.Current.Show();
	}

	public void HandleOK() {
		Hide();
	}

	public void HandleCancel() {
		Hide();
	}

	public void OnCancel(BaseEventData data) {
		Hide();
	}

	public void OnMenuButton(BaseEventData eventData) {
		Hide();
	}

	public void OnPauseButton(BaseEventData eventData) {
		Hide();
	}
}
