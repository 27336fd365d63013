/*
 * Base for scripted tutorials. Start runs a wrapper coroutine that takes UI focus, raises an
 * input-blocking button and waits for the scene to load. It then runs the subclass's ShowTutorial
 * steps when tutorials are enabled, hides everything, restores focus, marks completion and
 * deactivates itself. Subclasses pace their steps with WaitForSecondsOrInput, which
 * HandleTutorialButton ends early once half a second has passed. Only one instance is kept,
 * exposed through Current.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public abstract class Tutorial : MonoBehaviour, ICancelHandler, IPauseButtonHandler, IMenuButtonHandler
{
	[SerializeField]
	protected Fader[] faders;
	[SerializeField]
	protected GlowGroup glows;
	[SerializeField]
	protected GameObject button;
	[SerializeField]
	protected Fader continueFader;

	/// <summary>
	/// HandleTutorialButton clears waiting to end the current wait. The block flag stays true for
	/// the first half second of each wait, and presses during that time are ignored.
	/// </summary>
	private bool waiting;
	private bool block;
	private GameObject selection;
	private bool hasControl;

	public static Tutorial Current { get; private set; }

	public Fader[] Faders
	{
		get
		{
			return faders;
		}
	}

	public GlowGroup Glows
	{
		get
		{
			return glows;
		}
	}

	void Awake()
	{
		if (Current != null)
		{
			// Delete this duplicate
			Destroy(gameObject);
		}
		else
		{
			Current = this;
			IsComplete = false;
		}
	}

	void OnDestroy()
	{
		if (this == Current)
		{
			Current = null;
		}
	}

	public bool HasControl
	{
		get
		{
			return this.hasControl;
		}
		protected set
		{
			bool hadControl = this.hasControl;
			this.hasControl = value;

			// Only transitions act. Gaining control saves the current selection and focuses the
			// button, and losing it restores the saved selection. Setting the same value twice
			// does nothing.
			if (!hadControl && value)
			{
				selection = EventSystem.current.currentSelectedGameObject;
				EventSystem.current.SetSelectedGameObject(button.gameObject);
			}
			if (hadControl && !value)
			{
				EventSystem.current.SetSelectedGameObject(selection);
			}
		}
	}

	public bool BlockInput
	{
		get
		{
			// Input counts as blocked while the button is active in the hierarchy.
			return this.button.activeInHierarchy;
		}
		set
		{
			button.SetActive(value);

			if (value)
			{
				EventSystem.current.SetSelectedGameObject(button.gameObject);
			}
		}
	}

	public bool IsComplete
	{
		get;
		private set;
	}

	abstract protected IEnumerator ShowTutorial();

	public virtual void HideAll()
	{
		if (glows != null)
		{
			glows.HideAll();
		}
		foreach (Fader fader in faders)
		{
			fader.Visible = false;
		}
	}

	protected IEnumerator WaitForSecondsOrInput(float seconds, bool show = false)
	{
		if (show)
		{
			continueFader.Visible = true;
		}

		float timer = 0f;
		waiting = true;
		block = true;

		// For example, a 2-second wait ignores presses until the timer passes 0.5. It then ends at
		// 2 seconds or on the first accepted press.
		while (timer < seconds && waiting == true)
		{
			if (timer > 0.5f)
			{
				block = false;
			}
			yield return null;
			timer += Time.deltaTime;
		}

		if (show)
		{
			continueFader.Visible = false;
		}
	}
	
	private IEnumerator TutorialWrapper()
	{
		// Control first, so the selection saved is the one from before the tutorial's button.
		HasControl = true;
		BlockInput = true;
		while (!SceneManager.Current.Loaded) { yield return null; }

		if (EngineSettings.ShowTutorials)
		{
			yield return StartCoroutine(ShowTutorial());
		}

		HideAll();

		BlockInput = false;
		HasControl = false;
		IsComplete = true;
		// Deactivation stops further event handling, but Current stays set until the object is
		// destroyed.
		gameObject.SetActive(false);
	}

	public void Start()
	{
		StartCoroutine(TutorialWrapper());
	}

	public virtual void HandleTutorialButton()
	{
		// Presses made while block is set are dropped without a sound.
		if (!block)
		{
			waiting = false;
			AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
		}
	}

	public virtual void OnCancel(BaseEventData data)
	{
		HandleTutorialButton();
	}

	public virtual void OnMenuButton(BaseEventData eventData)
	{
		HandleTutorialButton();
	}

	public virtual void OnPauseButton(BaseEventData eventData)
	{
		if (SettingsHandler.Current != null)
		{
			SettingsHandler.Current.Show();
		}
	}
}
