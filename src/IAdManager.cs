using System;
using UnityEngine;

public interface IRefreshAds {
	void RefreshAds();
}


public interface IAdManager {

	bool AdSupported { get; }

	bool DisableBannersOnly { get; set; }

	bool blocking { get; }

	void CheckAdsRemoved();

	void RemoveAds(Action<bool> onComplete);

	void ShowAdBanner();

	void HideAdBanner();

	bool SupportRewardedVideo { get; }

	bool SupportInterstitial { get; }

	void PrepareRewardedVideo();

	void PrepareInterstitial();

	/// <summary>
	/// These return a three-state AdStatus, not a bool; readiness means comparing against Available.
	/// </summary>
	AdStatus IsRewardedVideoReady { get; }

	AdStatus IsInterstitialReady { get; }

	void ShowRewardedVideo(Action doReward, Action doDismiss);

	void ShowInterstitial(Action doDismiss);
}
