using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Offers a lost duel a rescue for watching a video. Show opens the prompt; accepting plays the
/// rewarded video, and its reward heals the player to full health. blocking stays true from Show
/// until the prompt is answered and the video is done.
/// </summary>
public class AdPromptRescue : MonoBehaviour {
	[SerializeField] GameObject prompt;
	[SerializeField] GameObject initialSelection;

	GameObject selection;

	public static AdPromptRescue current { get; private set; }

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
		GamePlatform.Instance.ShowRewardedVideo (Rescue, () => { blocking = false; });
	}

	public void HandleDecline () {
		Close ();
		blocking = false;
	}

	void Rescue () {
		rewarded = true;
		Duel.Current.PlayerHealth.Value = Duel.Current.PlayerMaxHealth;
	}

	void Close () {
		prompt.SetActive (false);
		EventSystem.current.SetSelectedGameObject (selection);
	}
}
