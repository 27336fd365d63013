/*
 * Shows one card as a blocking popup. Show activates the root, stores the timeout and callbacks,
 * and assigns Model; the Model setter restarts the view's scroll-on animation and, when timeout >
 * 0, starts the PopupTimeout coroutine. The timeout, OnSubmit or OnCancel each set the view's skip
 * flag. The view then scrolls off and calls Hide, which runs OnComplete once, resets the view and
 * hands UI focus back. Start must create View before any Show, since the Model setter only
 * animates when View is non-null.
 */
using UnityEngine;
using UnityEngine.Events;

public class PopupController : MonoBehaviour
{
	public static PopupController Current { get; private set; }

	public bool Blocking { get; private set; }

	// Inspector fields
	public GameObject rootObject;
	public GameObject cardPrefab;
	public GameObject cameraObject;

	public Vector3 idlePosition;
	public Vector3 idleRotation;

	public float offsetX;
	public float offsetZ;
	public float offsetRotation;

	public float duration = 1;

	public AnimationCurve positionCurve;
	public AnimationCurve rotationCurve;
	public AnimationCurve alphaCurve;

	[SerializeField]
	private GameObject m_blockerButton;

	// Other fields
	private GameObject m_previousSelection;

	private void Awake()
	{
		// Create current unless exists
		if (Current)
		{
			// A second instance destroys its own GameObject, so Current keeps pointing at the
			// first.
			Destroy(gameObject);
		}
		else
		{
			Current = this;
		}
	}

	private void Start()
	{
		// Instantiate views
		GameObject cardObject = Instantiate(cardPrefab);
		cardObject.transform.SetParent(transform);
		View = cardObject.GetComponent<PopupCardView>();

		View.ResetView();

		Blocking = false;

		// Activate/hide
		rootObject.SetActive(false);
	}

	private void OnDestroy()
	{
		// Lose control if destroyed
		if (Current == this)
		{
			Current = null;
		}
	}

	public void Show(CardModel model, float timeout)
	{
		Show(model, timeout, null, null);
	}

	public void Show(CardModel model, float timeout, System.Action onClick, System.Action onComplete)
	{
		// Activate/show
		rootObject.SetActive(true);

		// The timeout must be stored before Model is assigned, because the Model setter reads it
		// to decide whether to start PopupTimeout.
		this.timeout = timeout;

		Model = model;
		OnClick = onClick;
		OnComplete = onComplete;

		Blocking = true;

		// The current selection is saved so Hide can restore it. Meanwhile the blocker button
		// takes focus.
		m_previousSelection = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(m_blockerButton);

		// PLAY SOUND
		AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.CardFlick);
	}

	public void Hide()
	{
		if (rootObject.activeSelf)
		{
			// Stopping by name only affects coroutines started with the same string, which matches
			// how PopupTimeout is started here.
			StopCoroutine("PopupTimeout");

			if (OnComplete != null)
			{
				OnComplete();
				// Clearing the callback after it runs means a later Hide will not call it a second
				// time.
				OnComplete = null;
			}

			Model = null;

			View.ResetView();

			rootObject.SetActive(false);
			timeout = 0;

			Blocking = false;

			UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(m_previousSelection);
		}
	}

	// View object (since we only have one card
	public PopupCardView View { get; private set; }

	// Current card model
	private CardModel model;
	public CardModel Model
	{
		get
		{
			return model;
		}

		private set
		{
			// Any pending timeout from the previous card is stopped first, so an old timer cannot
			// skip the new card.
			StopCoroutine("PopupTimeout");

			model = value;

			if (View != null)
			{
				View.Model = model;

				if (model != null)
				{
					View.scrollProgress = 1;
					View.currentState = PopupCardView.ScrollState.ScrollingOn;

					if (timeout > 0)
					{
						StartCoroutine("PopupTimeout");
					}
				}
			}
		}
	}

	// Timeout settings
	private float timeout;

	// Time out display
	private System.Collections.IEnumerator PopupTimeout()
	{
		yield return new WaitForSeconds(timeout);

		// A timeout behaves like a click: OnClick runs, then the card is told to scroll off.
		if (OnClick != null) OnClick();

		View.skip = true;
	}

	private void Skip()
	{
		View.skip = true;
	}

	// Event handlers
	public System.Action OnComplete { get; private set; }
	public System.Action OnClick { get; private set; }

	[SerializeField]
	private UnityEvent m_OnCancel;

	public void OnSubmit()
	{
		Skip();

		// The card is skipped before OnClick runs, so the callback sees the card already leaving.
		if (OnClick != null) OnClick();
	}

	public void OnCancel()
	{
		Skip();

		if (m_OnCancel != null) m_OnCancel.Invoke();
	}
}
