/*
 * Tab bar that switches a campaign scene between its Map, DeckBuilder and Allies roots;
 * HandleModeSwitch records the chosen tab and swaps the button sprites, and Update keeps only that
 * root active every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using GrabBag;

public class CampaignInterface : MonoBehaviour {
	[SerializeField]
	Image[] images;
	[SerializeField]
	Sprite activeSprite;
	[SerializeField]
	Sprite inactiveSprite;

	int active;
	string[] rootNodes = new string[] { "Map", "DeckBuilder", "Allies" };

	// Use this for initialization
	void Awake() {
		// The tab bar is hidden entirely while the campaign is on map 0.
		if (SessionManager.Instance.CampaignState.mapIndex == 0) {
			gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update() {
		for (int i = 0; i < 3; i++) {
			bool activeState = (i == active);
			GameObject root = SceneManager.Current.SceneRoots[rootNodes[i]].gameObject;
			if (root != null && root.activeInHierarchy != activeState) {
				root.SetActive(activeState);
			}
		}
	}

	/// <summary>
	/// Index 0 to 2 follows the order of rootNodes.
	/// </summary>
	public void HandleModeSwitch(int index) {
		active = index;

		for (int i = 0; i < 3; i++) {
			if (i == index) {
				images[i].sprite = activeSprite;
			}
			else {
				images[i].sprite = inactiveSprite;
			}
		}

		AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
	}

	public void HandleOptions() {
		CampaignOptions.Current.Show();
	}
}
