/*
 * A tutorial card display whose mesh and optional child CanvasGroup fade together through Alpha.
 * Setting Visible restarts a half-second Fade coroutine, activating the object before a fade-in
 * and deactivating it after a fade-out. Start applies the texture, sets the alpha to 0 and hides
 * the object.
 */
using UnityEngine;
using System.Collections;

public class TutorialCard : MonoBehaviour
{
	[SerializeField]
	private MeshRenderer meshRenderer;
	[SerializeField]
	private Texture2D texture;
	[SerializeField]
	private PulseScaler pulsePlacement;
	[SerializeField]
	private PulseScaler pulseTraits;
	[SerializeField]
	private PulseScaler[] pulseIcons;

	private CanvasGroup overlayGroup;
	private bool visible;
	private Color colour = Color.white;

	public PulseScaler PulsePlacement
	{
		get
		{
			return pulsePlacement;
		}
	}

	public PulseScaler PulseTraits
	{
		get
		{
			return pulseTraits;
		}
	}

	public PulseScaler[] PulseIcons
	{
		get
		{
			return pulseIcons;
		}
	}

	public bool Visible
	{
		get
		{
			return visible;
		}
		set
		{
			if (visible != value)
			{
				// Fade is started and stopped by name, so the string-based StopCoroutine can
				// cancel a fade that is already running.
				base.StopCoroutine("Fade");
				visible = value;

				if (visible)
				{
					gameObject.SetActive(true);
				}

				StartCoroutine("Fade");
			}
		}
	}

	public float Alpha
	{
		get
		{
			return colour.a;
		}
		set
		{
			colour.a = value;
			if (overlayGroup != null)
			{
				overlayGroup.alpha = value;
			}
			// Only the alpha changes; the material colour's RGB stays white.
			meshRenderer.material.color = colour;
		}
	}

	void Start()
	{
		meshRenderer.material.mainTexture = texture;
		overlayGroup = GetComponentInChildren<CanvasGroup>();
		Alpha = 0f;

		gameObject.SetActive(false);
	}

	IEnumerator Fade()
	{
		float from, to;
		if (visible)
		{
			// Each fade starts from the fully opposite value, so a reversal mid-fade first jumps
			// to that value.
			from = 0f; 
			to = 1f;
		}
		else
		{
			from = 1f;
			to = 0f;
		}
			
		float fadeDuration = 0.5f;
		float timer = 0f;
		while (timer < fadeDuration)
		{
			Alpha = Mathf.Lerp(from, to, timer/fadeDuration);
			yield return null;
			timer += Time.deltaTime;
		}

		Alpha = to;
		if (!visible)
		{
			gameObject.SetActive(false);
		}
	}
}
