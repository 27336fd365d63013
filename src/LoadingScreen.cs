/*
 * Loading overlay that removes itself once the scene manager reports the scene loaded, unless a
 * remove-ads purchase is still pending. It lifts its content above any ad banner and shows the
 * remove-ads button only while ads are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LoadingScreen : MonoBehaviour, IRefreshAds {
	const int c_Padding = 6;

	[SerializeField] Text m_ProgressLog;
	[SerializeField] RectTransform m_CanvasTransform;
	[SerializeField] RectTransform m_ContentsTransform;
	[SerializeField] Button m_RemoveAdsButton;
	bool m_BlockingOnPurchase;

	public static LoadingScreen Current {get; private set;}



	void Awake () {
		if (Current != null) {
			Destroy (gameObject);
		}
		else {
			Current = this;
		}
	}

	void Start () {
		RefreshAds();

		bool active = GamePlatform.Instance.ShowAds;
		m_RemoveAdsButton.gameObject.SetActive (active);
	}

	void OnDestroy () {
		if (AdSpace.instance != null) {
			AdSpace.instance.DetachAdSpaceObserver (this);
		}

		if (Current == this) {
			Current = null;
		}
	}

	void Update () {
		if (!m_BlockingOnPurchase) {
			if (SceneManager.Current.Loaded) {
				Destroy (gameObject);
			}
		}
	}

	public void RefreshAds () {
		//NOTE: We could place the image on top of the ads, but that would require knowing their height. We'd also have to ensure
		//it's Y-position is adjusted every time we refresh.
		Vector2 offset = new Vector2 (c_Padding, c_Padding);

		//Inset
		if (AdSpace.instance != null) {
			// The safe rect's y is scaled by the canvas height, so it is treated as a fraction of
			// the canvas: with a canvas 1280 high and y 0.078, the bottom offset becomes 6 +
			// ceil(99.84) = 106.
			float bannerHeight = AdSpace.instance.GetSafeViewportRect (this).y;
			if (bannerHeight > 0) {
				offset.y += Mathf.Ceil (m_CanvasTransform.rect.height * bannerHeight);
			}
		}

		m_ContentsTransform.offsetMin = offset;
	}

	public void RemoveAds () {
		m_BlockingOnPurchase = true;
		GamePlatform.Instance.RemoveAds (OnCompletePurchase);
	}

	public void ShowProgress (string log) {
		m_ProgressLog.text = log;
		m_ProgressLog.gameObject.SetActive (log != null);
	}

	public void OnClick () {
	}

	/// <summary>
	/// The block lifts whether or not the purchase succeeded, which lets Update destroy the screen
	/// again.
	/// </summary>
	void OnCompletePurchase (bool success) {
		m_BlockingOnPurchase = false;
	}
}
