// Stand-in for the ad service (an IAdManager). Ads are supported and always ready; showing one
// completes at once. Removing ads is a purchase, and it fails.
using System;

public class AdServiceStandIn : IAdManager {
	public bool AdSupported { get { return true; } }

	public bool DisableBannersOnly { get; set; }

	public bool blocking { get { return false; } }

	public bool BannerShown { get; private set; }

	public void CheckAdsRemoved () {}

	public void RemoveAds (Action<bool> onComplete) {
		onComplete (false);
	}

	public void ShowAdBanner () {
		BannerShown = true;
	}

	public void HideAdBanner () {
		BannerShown = false;
	}

	public bool SupportRewardedVideo { get { return true; } }

	public bool SupportInterstitial { get { return true; } }

	public void PrepareRewardedVideo () {}

	public void PrepareInterstitial () {}

	public AdStatus IsRewardedVideoReady { get { return AdStatus.Available; } }

	public AdStatus IsInterstitialReady { get { return AdStatus.Available; } }

	public void ShowRewardedVideo (Action doReward, Action doDismiss) {
		doReward ();
		doDismiss ();
	}

	public void ShowInterstitial (Action doDismiss) {
		doDismiss ();
	}
}
