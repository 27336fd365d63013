using UnityEngine;
using System;

/// <summary>
/// The game's door to the store and the ad service. The first instance persists across scenes
/// and a later duplicate destroys itself. Awake creates the services, and every call goes
/// through them.
/// </summary>
public class GamePlatform : MonoBehaviour {
	IPlatformInterface platform;
	IAdManager ads;
	bool adsRemoved;

	public static GamePlatform Instance { get; private set; }

	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);

			platform = new StoreStandIn ();
			ads = new AdServiceStandIn ();
			ads.CheckAdsRemoved ();
		}
		else {
			Destroy (gameObject);
		}
	}

	// STORE ------------------------------------------------------------------

	public bool Blocking {
		get { return platform.Blocking; }
	}

	public bool IsTrial {
		get { return platform.IsTrial; }
	}

	public void RestorePurchases () {
		platform.RestorePurchases ();
	}

	public void ShowStorePurchase (Action<bool> handler) {
		platform.ShowStorePurchase (handler);
	}

	// ADS --------------------------------------------------------------------

	public bool AdSupported {
		get { return ads.AdSupported; }
	}

	/// <summary>
	/// Ads show while they are supported and have not been bought off.
	/// </summary>
	public bool ShowAds {
		get { return ads.AdSupported && !adsRemoved; }
	}

	public bool SupportInterstitialAds {
		get { return ads.SupportInterstitial; }
	}

	public bool SupportRewardedVideoAds {
		get { return ads.SupportRewardedVideo; }
	}

	public AdStatus IsRewardedVideoAdReady {
		get { return ads.IsRewardedVideoReady; }
	}

	public AdStatus IsInterstitialAdReady {
		get { return ads.IsInterstitialReady; }
	}

	/// <summary>
	/// The callback gets whether the purchase went through; only then do ads stop.
	/// </summary>
	public void RemoveAds (Action<bool> onComplete) {
		ads.RemoveAds ((bool purchased) => {
			if (purchased) {
				adsRemoved = true;
			}
			onComplete (purchased);
		});
	}

	public void ShowInterstitialAd (Action onDismiss) {
		ads.ShowInterstitial (onDismiss);
	}

	public void ShowRewardedVideo (Action onReward, Action onDismiss) {
		ads.ShowRewardedVideo (onReward, onDismiss);
	}

	public void ShowAdBanner () {
		ads.ShowAdBanner ();
	}

	public void HideAdBanner () {
		ads.HideAdBanner ();
	}
}
