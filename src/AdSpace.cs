using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ad banner along the bottom of the screen. The first instance persists across scenes.
/// Screens that ask for the safe viewport are told to refresh whenever the banner shows or hides,
/// until they detach.
/// </summary>
public class AdSpace : MonoBehaviour {
	// Banner height as a fraction of the viewport.
	[SerializeField] float bannerHeight = 0.1f;

	List<IRefreshAds> observers = new List<IRefreshAds> ();
	bool shown;

	public static AdSpace instance { get; private set; }

	/// <summary>
	/// Whether the banner belongs on screen: ads are shown and banners are not turned off.
	/// </summary>
	public bool Visible {
		get { return GamePlatform.Instance.ShowAds && !EngineSettings.DisableBannersOnly; }
	}

	void Awake () {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
		else {
			Destroy (gameObject);
		}
	}

	void Start () {
		if (Visible) {
			ShowBanner ();
		}
	}

	public void ShowBanner () {
		GamePlatform.Instance.ShowAdBanner ();
		shown = true;
		RefreshObservers ();
	}

	public void HideBanner () {
		GamePlatform.Instance.HideAdBanner ();
		shown = false;
		RefreshObservers ();
	}

	/// <summary>
	/// The viewport left above the banner, e.g. y = 0.1 with a banner a tenth high. The observer is
	/// refreshed on later banner changes until it detaches.
	/// </summary>
	public Rect GetSafeViewportRect (IRefreshAds observer) {
		if (!observers.Contains (observer)) {
			observers.Add (observer);
		}
		return shown ? new Rect (0, bannerHeight, 1, 1 - bannerHeight) : new Rect (0, 0, 1, 1);
	}

	public void DetachAdSpaceObserver (IRefreshAds observer) {
		observers.Remove (observer);
	}

	void RefreshObservers () {
		foreach (IRefreshAds observer in observers.ToArray ()) {
			observer.RefreshAds ();
		}
	}
}
