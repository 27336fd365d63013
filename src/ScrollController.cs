/*
 * Singleton carousel for picking one card from an array. Show stores the callbacks and then the
 * models; the Models setter computes the scroll limit and each model's selectability.
 * ScrollProgress is the one shared scroll position; whenever the nearest model changes, ModelIndex
 * refills a window of five pooled views used as a ring. Drags feed ScrollProgress through
 * SmoothDamp, and release picks a target from momentum that Animate eases toward. Keys and buttons
 * step TargetModelIndex by one, and clicking the front card calls OnSelect and Hide.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ScrollController : MonoBehaviour
{
	public static ScrollController Current { get; private set; }

	public bool Blocking { get; private set; }

	// Inspector fields
	[SerializeField]
	private GameObject rootObject;
	[SerializeField]
	private GameObject cardPrefab;
	[SerializeField]
	private Camera cardCamera;

	public float scrollSpeed;
	public float scrollSeparation;
	public float scrollDecay = 1;
	public float scrollDecayTime = 2;

	public Vector3 idlePosition, idleRotation;
	public float offsetX, offsetZ;
	public float offsetRotation;
	public AnimationCurve positionCurve, rotationCurve, decayCurve, alphaCurve;

	[SerializeField]
	private GameObject m_blockerButton;

	// Other fields
	private GameObject m_previousSelection;

	// Card view objects
	private ScrollCardView[] views;
	private bool[] selectable;

	// List of resource models to display
	private CardModel[] models;
	public CardModel[] Models
	{
		get
		{
			return models;
		}

		private set
		{
			models = value;

			if (models != null)
			{
				// Set scroll limit
				maxScrollProgress = scrollSeparation * (models.Length - 1);

				// Test selectables
				selectable = new bool[models.Length];
				for (int i = 0; i < models.Length; ++i)
				{
					if (CanSelect != null)
					{
						// CanSelect is read here, which is why Show assigns it before Models.
						selectable[i] = CanSelect(models[i]);
					}
					else
					{
						selectable[i] = true;
					}
				}
			}
			else
			{
				selectable = null;
				maxScrollProgress = 0;
			}

			// Update view
			modelIndex = -1;
			TargetModelIndex = 0;
			ScrollProgress = 0;
		}
	}

	// Scroll progress
	private float scrollProgress;
	public float ScrollProgress
	{
		get
		{
			return scrollProgress;
		}

		private set
		{
			scrollProgress = Mathf.Clamp(value, 0, maxScrollProgress);

			int newIndex = GetFrontModel();
			if (ModelIndex != newIndex)
			{
				ModelIndex = newIndex;
			}
		}
	}

	// Home index
	private int modelIndex = -1;
	private float maxScrollProgress;

	public int ModelIndex
	{
		get
		{
			return modelIndex;
		}

		set
		{
			modelIndex = value;

			// The flick sound plays on every front-card change, including the reset in the Models
			// setter.
			if (AudioManager.Instance != null)
			{
				AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.CardFlick);
			}

			if (models != null)
			{
				// Set model indices
				int viewIndex = ViewIndex;

				// The front model and its two neighbours go into matching ring slots, and the
				// slots two away are emptied so no view keeps a stale card. For example,
				// modelIndex 7 gives viewIndex 2: models 7, 8 and 6 go to views 2, 3 and 1, and
				// views 4 and 0 are cleared.
				SetViewModel(modelIndex, viewIndex);
				SetViewModel(modelIndex + 1, viewIndex + 1);
				SetViewModel(-1, viewIndex + 2);
				SetViewModel(modelIndex - 1, viewIndex - 1);
				SetViewModel(-1, viewIndex - 2);
			}
			else if (views != null)
			{
				// Nullify models
				foreach (ScrollCardView view in views)
				{
					view.Model = null;
				}
			}
		}
	}

	public int ViewIndex
	{
		get
		{
			// C#'s % keeps the sign of the left operand, so this is a valid array index only while
			// modelIndex is not negative.
			return modelIndex % views.Length;
		}
	}

	// Drag speed scaler
	private float viewportWidth = 1;

	public delegate void SelectionHandler(CardModel selection);
	public delegate bool TestCanSelect(CardModel model);

	public int TargetModelIndex
	{
		get;
		set;
	}

	private void Awake()
	{
		// Create current unless exists
		if (Current != null)
		{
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
		views = new ScrollCardView[5];

		for (int i = 0; i < 5; ++i)
		{
			GameObject cardObject = Instantiate(cardPrefab);
			cardObject.transform.SetParent(transform);
			views[i] = cardObject.GetComponent<ScrollCardView>();

			views[i].ResetView();

			// Hide renders by default
			cardObject.SetActive(false);
		}

		// The stored viewport width scales drag input in HandleBeginDrag, so the drag distance in
		// pixels is measured against the camera's on-screen width.
		viewportWidth = cardCamera.rect.width;

		// Activate/hide
		rootObject.SetActive(false);

		Blocking = false;
	}

	private void OnDestroy()
	{
		// Lose control if destroyed
		if (Current == this)
		{
			Current = null;
		}
	}

	public void Show(CardModel[] models)
	{
		Show(models, null, null);
	}

	public void Show(CardModel[] models, TestCanSelect canSelect, SelectionHandler onSelect)
	{
		// Activate/show
		rootObject.SetActive(true);

		CanSelect = canSelect;
		OnSelect = onSelect;

		Models = models;

		Blocking = true;

		m_previousSelection = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(m_blockerButton);
	}

	public void Hide()
	{
		if (rootObject.activeSelf)
		{
			Models = null;
			CanSelect = null;
			OnSelect = null;

			// Activate/show
			rootObject.SetActive(false);

			Blocking = false;

			UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(m_previousSelection);
		}
	}

	// Get card view
	public ScrollCardView GetCardView(int index)
	{
		// Wraps any index into 0..length-1. With five views, -1 becomes 4 and 6 becomes 1.
		int i = index;
		int length = views.Length;

		while (i < 0) i += length;
		while (i >= length) i -= length;

		return views[i];
	}

	// Animation coroutine
	private System.Collections.IEnumerator Animate()
	{
		animating = true;

		int target = -1;
		float targetScroll = 0;
		float startScroll = 0;
		float scrollDistance = 0;

		float time = 0;

		while (time < scrollDecayTime)
		{
			// Changing TargetModelIndex mid-animation restarts the ease from the current position
			// with time reset to 0, so repeated steps chain into one motion.
			if (target != TargetModelIndex)
			{
				target = TargetModelIndex;
				startScroll = scrollProgress;
				targetScroll = GetModelProgress(target);
				scrollDistance = targetScroll - startScroll;
				time = 0;
			}

			// For hops shorter than 0.1, animating is cleared at once. A click can then select
			// immediately, and another SelectNext starts a fresh Animate.
			if (Mathf.Abs(scrollDistance) < 0.1f)
			{
				animating = false;
			}

			yield return null;

			time += Time.deltaTime;

			float normalised = time / scrollDecayTime;

			// decayCurve maps normalised time to the fraction of the distance covered. The loop
			// ends after scrollDecayTime seconds, 2 by default.
			ScrollProgress = startScroll + (decayCurve.Evaluate(normalised) * scrollDistance);
		}

		// Snaps exactly onto the target slot, so ScrollProgress never rests a little short of the
		// target.
		ScrollProgress = GetModelProgress(TargetModelIndex);

		momentum = 0;
		animating = false;
	}

	private System.Collections.IEnumerator DelayedAllowTap()
	{
		float timer = 0;
		while (timer < 0.25f)
		{
			yield return null;
			// Unscaled time keeps the 0.25 s wait running even when Time.timeScale is 0.
			timer += Time.unscaledDeltaTime;
		}

		// HandleClick ignores input while dragging is true, so the release of a drag is not taken
		// as a tap until this delay passes.
		dragging = false;
	}
	
	private void OnDisable()
	{
		// Clearing the models also clears every view's model through the ModelIndex setter.
		Models = null;
	}

	private void OnSubmit()
	{
		if (ModelIndex >= 0 && ModelIndex < models.Length)
		{
			CardModel model = models[ModelIndex];

			if (OnSelect != null && selectable[ModelIndex])
			{
				OnSelect(model);
			}

			Hide();
		}
	}

	private SelectionHandler OnSelect;
	private TestCanSelect CanSelect;

	// Momentum control variables
	private float momentum;
	private float undampedProgress;
	private float velocity;
	private float inputScaler;

	private bool dragging;

	// Animation variable
	private bool animating;

	public void SelectNext()
	{
		if (TargetModelIndex < models.Length - 1)
		{
			TargetModelIndex++;

			if (!animating)
			{
				StartCoroutine("Animate");
			}
		}
	}

	public void SelectPrevious()
	{
		if (TargetModelIndex > 0)
		{
			TargetModelIndex--;

			if (!animating)
			{
				StartCoroutine("Animate");
			}
		}
	}

	public bool CanSelectNext()
	{
		// Like the checks below, this reads models.Length, so it needs Show to have supplied a
		// non-null array.
		return ModelIndex < models.Length - 1;
	}

	public bool CanSelectPrevious()
	{
		return ModelIndex > 0;
	}

	// Get nearest model
	private int GetFrontModel()
	{
		return GetNearestModelTo(ScrollProgress);
	}

	private int GetNearestModelTo(float p)
	{
		if (models == null) return 0;

		// For example, p 1.2 with separation 0.5 gives slot 2.4, so model 2 is chosen, then
		// clamped to the last valid index.
		float slot = p / scrollSeparation;

		return Mathf.Clamp(Mathf.RoundToInt(slot), 0, models.Length - 1);
	}

	private float GetModelProgress(int index)
	{
		return index * scrollSeparation;
	}

	// Momentum estimation
	private int GetEstimatedTarget(float progress, float m)
	{
		// Estimate distance
		float estimate = m * 0.1f / scrollDecay;

		// Return index
		estimate += progress;

		return GetNearestModelTo(estimate);
	}

	private void SetViewModel(int m, int v)
	{
		// Check validity
		bool nullify = false;
		if (m < 0 || m >= models.Length)
		{
			nullify = true;
		}

		// Get view index
		int length = views.Length;

		while (v < 0) v += length;
		while (v >= length) v -= length;

		// Set model
		if (nullify)
		{
			views[v].Model = null;
			views[v].ModelIndex = -1;
			views[v].Selectable = false;
		}
		else
		{
			// This offset makes LocalProgress equal 0.5, the centre pose, exactly when
			// ScrollProgress reaches GetModelProgress(m).
			float offset = 0.5f - (scrollSeparation * m);
			views[v].Model = models[m];
			views[v].ModelIndex = m;
			views[v].Selectable = selectable[m];
			views[v].ScrollOffset = offset;
		}
	}

	public void HandleBeginDrag(PointerEventData e)
	{
		StopCoroutine("Animate");
		StopCoroutine("DelayedAllowTap");

		animating = false;

		dragging = true;

		undampedProgress = ScrollProgress;
		velocity = 0;

		// At sensitivity 2 the factor is 1.5, and each sensitivity step adds or removes 0.25.
		// Dividing by the viewport's pixel width turns pixel deltas into progress units.
		inputScaler = scrollSpeed * (1.5f + (EngineSettings.ScrollSensitivity - 2) * 0.25f) / (Screen.width * viewportWidth);
	}

	public void HandleDrag(PointerEventData e)
	{
		momentum = e.delta.x * inputScaler;

		undampedProgress += momentum;
		// SmoothDamp with a 0.25 s time makes the shown progress trail the raw drag. velocity
		// carries over between drag events, and the clamp in the setter still bounds the result.
		ScrollProgress = Mathf.SmoothDamp(ScrollProgress, undampedProgress, ref velocity, 0.25f);
	}

	public void HandleEndDrag(PointerEventData e)
	{
		// momentum holds the scaled delta of the last drag event, so a fast final flick pushes the
		// target further.
		TargetModelIndex = GetEstimatedTarget(ScrollProgress, momentum);
		StartCoroutine("Animate");

		StartCoroutine("DelayedAllowTap");
	}

	public void HandleMove(BaseEventData e)
	{
		AxisEventData move = e as AxisEventData;
		switch (move.moveDir)
		{
		// A left move steps to the next model and a right move to the previous one, each only
		// within the array bounds.
		case MoveDirection.Left:
			if (CanSelectNext())
			{
				SelectNext();
			}
			break;
		case MoveDirection.Right:
			if (CanSelectPrevious())
			{
				SelectPrevious();
			}
			break;
		}
	}

	public void HandleClick(ScrollCardView view)
	{
		if (!dragging)
		{
			if (view == null)
			{
				view = views[ViewIndex];
			}

			if (!animating)
			{
				// Only the card at the front index can be selected. While an animation is running,
				// a click instead retargets the animation to the clicked view's model.
				if (view.ModelIndex == ModelIndex)
				{
					CardModel model = view.Model;

					// A model that CanSelect rejects leaves the carousel open and calls nothing.
					if (CanSelect != null && !CanSelect(model))
					{
						// Is selected and can't select?
						return;
					}
					else
					{
						if (OnSelect != null)
						{
							OnSelect(model);
						}

						// The serialized event fires after OnSelect and before Hide clears the
						// callbacks.
						if (m_OnSelectCard != null) m_OnSelectCard.Invoke(new CardEventData(UnityEngine.EventSystems.EventSystem.current, model));
						
						Hide();
					}
				}
			}
			else
			{
				TargetModelIndex = view.ModelIndex;
			}
		}
	}

	public void HandleSubmit(BaseEventData e)
    {
        HandleClick(null);
    }

	public void HandleCancel(BaseEventData e)
	{
		if (DuelManager.Instance != null)
		{
			DuelManager.Instance.HandleCancel();
		}

		if (m_OnCancel != null) m_OnCancel.Invoke();
	}

    public void HandleLeftButton()
    {
        SelectNext();
        // Focus goes back to the blocker so later navigation events keep reaching ScrollBlocker.
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(m_blockerButton);
    }

    public void HandleRightButton()
    {
        SelectPrevious();
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(m_blockerButton);
    }

	[SerializeField]
	private UnityEvent m_OnCancel;

	[SerializeField]
	private UnityEvent<CardEventData> m_OnSelectCard;

	public void OnCancel(BaseEventData data)
	{
		if (DuelManager.Instance != null)
		{
			DuelManager.Instance.HandleCancel();
		}

		if (m_OnCancel != null) m_OnCancel.Invoke();
	}

	public void OnMenuButton(BaseEventData data)
	{
		if (DuelManager.Instance != null)
		{
			DuelManager.Instance.HandleCancel();
		}

		if (m_OnCancel != null) m_OnCancel.Invoke();
	}

	public void OnPauseButton(BaseEventData data)
	{
		// Opens settings without hiding the carousel or changing the selection.
		if (SettingsHandler.Current != null)
		{
			SettingsHandler.Current.Show();
		}
	}
}
