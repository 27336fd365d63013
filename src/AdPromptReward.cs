using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Asks whether to watch a video for an extra reward. Show opens the prompt; accepting plays the
/// rewarded video, and rewarded tells whether it paid out. blocking stays true from Show until
/// the prompt is answered and the video is done.
/// </summary>
public class AdPromptReward : MonoBehaviour {
	[SerializeField] GameObject prompt;
	[SerializeField] GameObject initialSelection;

	GameObject selection;

	public static AdPromptReward current { get; private set; }

	public bool blocking { get; private set; }

	public bool rewarded { get; private set; }

	void Awake () {
		current = this;
		prompt.SetActive (false);
	}

	void OnDestroy () {
		if (current == this) {
			current = null;
		}
	}

	public void Show () {
		rewarded = false;
		blocking = true;
		prompt.SetActive (true);

		selection = EventSystem.current.currentSelectedGameObject;
		EventSystem.current.SetSelectedGameObject (initialSelection);
	}

	public void HandleAccept () {
		Close ();
		GamePlatform.Instance.ShowRewardedVideo (() => { rewarded = true; }, () => { blocking = false; });
	}

	public void HandleDecline () {
		Close ();
		blocking = false;
	}

	void Close () {
		prompt.SetActive (false);
		EventSystem.current.SetSelectedGameObject (selection);
	}
}
