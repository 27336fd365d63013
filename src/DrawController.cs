/*
 * Plays a card-draw presentation. Show takes an array of card models, and Update advances a scroll
 * progress at scrollSpeed per second from 0 up to 1 + scrollSeparation*(count-1). A pool of three
 * DrawCardView objects is reused. Whenever the frontmost model index changes, the front model and
 * its two neighbours are assigned to views, and each view animates itself from the shared
 * progress. Once the progress reaches its maximum and completionDelay seconds pass, Hide runs the
 * completion callback, clears the models and restores the previous UI selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DrawController : MonoBehaviour
{
	public GameObject rootObject;
	public GameObject cardPrefab;
	public GameObject cameraObject;

	public float scrollSpeed;
	public float scrollSeparation;
	public float completionDelay;

	public Vector3 idlePosition;
	public Vector3 idleRotation;

	public float offsetX;
	public float offsetZ;
	public float offsetRotation;

	public AnimationCurve positionCurve;
	public AnimationCurve rotationCurve;
	public AnimationCurve alphaCurve;

	[SerializeField]
	private GameObject m_blockerButton;

	private GameObject m_previousSelection;

	private DrawCardView[] views;
	private CardModel[] models;
	private float scrollProgress;
	private float maxScrollProgress;
	private float endTime;
	private int modelIndex = -1;
	private System.Action OnComplete;

	public static DrawController Current { get; private set; }
	public bool Blocking { get; private set; }

	void Awake()
	{
		// A second instance destroys its whole GameObject, so Current keeps pointing at the first.
		if (Current != null)
		{
			Destroy(gameObject);
		}
		else
		{
			Current = this;
		}
	}

	void Start()
	{
		// Set up views
		views = new DrawCardView[3];
		// Three views are enough because only the front model and its two neighbours are ever
		// assigned at once.
		for (int i = 0; i < 3; i++)
		{
			GameObject cardObject = Object.Instantiate(cardPrefab);
			cardObject.transform.SetParent(transform);

			views[i] = cardObject.GetComponent<DrawCardView>();
			views[i].ResetView();

			cardObject.SetActive(false);
		}

		rootObject.SetActive(false);

		Blocking = false;
	}

	void OnDestroy()
	{
		if (Current == this)
		{
			Current = null;
		}
	}

	public void Show(CardModel[] models, System.Action onComplete = null)
	{
		rootObject.SetActive(true);
		// Setting Models resets the scroll progress, model index and end timer, so each Show
		// starts from the beginning.
		this.Models = models;
		this.OnComplete = onComplete;
		this.Blocking = true;
		// The selection is saved before the blocker takes focus so that Hide can hand it back.
		m_previousSelection = EventSystem.current.currentSelectedGameObject;
		EventSystem.current.SetSelectedGameObject(m_blockerButton);

		if (models.Length > 1)
		{
			AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.CardFlickMulti);
		}
		else
		{
			AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.CardFlick);
		}
	}

	public void Hide()
	{
		// The activeSelf check makes Hide do nothing while the display is already closed, so the
		// callback runs at most once per Show.
		if (rootObject.activeSelf)
		{
			if (OnComplete != null)
			{
				OnComplete();
				OnComplete = null;
			}
			Models = null;

			rootObject.SetActive(false);
			Blocking = false;
			EventSystem.current.SetSelectedGameObject(m_previousSelection);
		}
	}

	public DrawCardView GetCardView(int index)
	{
		int i = index;
		// Wraps any index into 0..2, so -1 becomes 2 and 4 becomes 1.
		while (i < 0)
		{
			i += 3;
		}
		while (i > 2)
		{
			i -= 3;
		}

		return views[i];
	}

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
				// For example, 4 models with separation 0.25 give a maximum of 1 + 0.75 = 1.75.
				maxScrollProgress = 1f + (scrollSeparation * (models.Length - 1));
			}
			else
			{
				maxScrollProgress = 0;
			}

			// Forcing -1 first means the ScrollProgress assignment below sees a change once the
			// front model computes as 0, so the first views get assigned.
			modelIndex = -1;
			ScrollProgress = 0f;
			endTime = 0f;
		}
	}

	public float ScrollProgress
	{
		get
		{
			return scrollProgress;
		}
		private set
		{
			scrollProgress = Mathf.Clamp(value, 0f, maxScrollProgress);

			// Calculate frontmost model
			int progressIndex = GetFrontModel();
			if (ModelIndex != progressIndex)
			{
				ModelIndex = progressIndex;
			}
		}
	}

	public int ModelIndex
	{
		get
		{
			return modelIndex;
		}
		set
		{
			modelIndex = value;
			// Index 0 plays no flick, because Show already plays a sound when the draw starts.
			if (modelIndex > 0)
			{
				AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.CardFlick);
			}

			if (models != null && modelIndex != -1)
			{
				// Assign the right models to the right views
				int viewIndex = ViewIndex;

				// Model m always lands in view m mod 3. For example, with model 4 in front it sits
				// in view 1, model 5 in view 2 and model 3 in view 0, so a card keeps its view as
				// it moves to the front.
				SetViewModel(modelIndex, viewIndex);
				// Back from mid
				SetViewModel(modelIndex + 1, viewIndex+1);
				// Forwards from mid
				SetViewModel(modelIndex - 1, viewIndex-1);
			}
			else
			{
				// Reset all views
				foreach (DrawCardView view in views)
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
			// This is only read while modelIndex is not -1, and then the remainder stays in 0..2.
			return modelIndex % views.Length;
		}
	}

	private void SetViewModel(int m, int v)
	{
		bool invalidModel = false;
		// A neighbour before the first model or past the last one blanks its view.
		if (m < 0 || m >= models.Length)
		{
			invalidModel = true;
		}
		int viewCount = views.Length;
		while (v < 0)
		{
			v += viewCount;
		}
		while (v >= viewCount)
		{
			v -= viewCount;
		}

		if (invalidModel)
		{
			views[v].Model = null;
			views[v].ModelIndex = -1;
		}
		else
		{
			// A view's local progress is the shared progress plus 0.5 - separation*m. With
			// separation 0.25, model 2 reaches local progress 1 when the shared progress is 1.
			float offset = 0.5f - (scrollSeparation*m);
			views[v].Model = models[m];
			views[v].ModelIndex = m;
			views[v].ScrollOffset = offset;
			// Later models get higher sorting orders, so they draw on top of earlier ones.
			views[v].SortingOrder = m * 10;
		}
	}

	private int GetFrontModel()
	{
		if (models == null)
		{
			return -1;
		}
		// The front model is the floor of progress over separation, clamped to the last model. For
		// example, progress 0.6 with separation 0.25 gives model 2.
		float p = this.ScrollProgress / scrollSeparation;
		return Mathf.Clamp(Mathf.FloorToInt(p), 0, models.Length - 1);
	}

	void Update()
	{
		// The exact comparison holds because the setter clamps, so the progress lands exactly on
		// maxScrollProgress.
		if (scrollProgress != maxScrollProgress)
		{
			float progress = this.ScrollProgress;
			progress += Time.deltaTime * scrollSpeed;
			this.ScrollProgress = Mathf.Clamp(progress, 0f, this.maxScrollProgress);
		}
		else
		{
			// With no models the maximum is 0, so this branch also runs while idle. Hide then
			// returns early because the root is inactive.
			endTime += Time.deltaTime;
			if (endTime >= completionDelay)
			{
				Hide();
			}
		}
	}
}
