/*
 * One selectable location on the tutorial map, holding its duel setup data. Setup compares map
 * progress with two thresholds. Below unlockVisible the object is hidden, and below unlockPlayable
 * it shows the invalid marker and is not interactable. Otherwise it shows the story marker, which
 * is dimmed to half alpha and made non-interactable once the location is completed. Click and
 * submit open the location's details, and cancel opens campaign options.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialMapLocation : MonoBehaviour, ISubmitHandler, ICancelHandler, IPointerClickHandler
{
	public string title;
	public MapDistrict district;
	public string description;
	public int difficulty;
	public string booster;

	public bool completed;

	public int unlockVisible;
	public int unlockPlayable;

	[GameObjectPath(typeof(CardPack))]
	public string playerPack;
	[GameObjectPath(typeof(CardPack))]
	public string barricadePack;
	[GameObjectPath(typeof(CardPack))]
	public string[] enemyPacks;

	public string tutorialLevel;
	public string[] popUps;

	private Image marker;
	private Selectable selectable;

	public int LocationIndex
	{
		get;
		set;
	}

	void Awake()
	{
		marker = GetComponent<Image>();
		selectable = GetComponent<Selectable>();
	}

	public void Setup()
	{
		// For example, with unlockVisible 1 and unlockPlayable 2, progress 0 hides the location,
		// progress 1 shows it locked, and progress 2 makes it playable.
		if (TutorialMap.Current.Progress < unlockVisible)
		{
			gameObject.SetActive(false);
		}
		else if (TutorialMap.Current.Progress < unlockPlayable)
		{
			marker.sprite = TutorialMap.Current.markerInvalid;
			selectable.interactable = false;
		}
		else
		{
			// Player has just unlocked this level
			marker.sprite = TutorialMap.Current.markerStory;
			if (completed)
			{
				Color colour = Color.white;
				colour.a = 0.5f;
				marker.color = colour;
				selectable.interactable = false;
			}
		}
	}

	public void HandleClick()
	{
		// Clicks on completed or locked locations are ignored silently.
		if (!completed && TutorialMap.Current.Progress >= unlockPlayable)
		{
			// Passes this location and its tutorial level name to the map's shared display.
			TutorialMap.Current.LocationDisplay.DisplayTutorialInfo(this, tutorialLevel);
			AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
		}
	}

	public void HandleCancel()
	{
		CampaignOptions.Current.Show();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		HandleClick();
	}

	public void OnSubmit(BaseEventData eventData)
	{
		HandleClick();
	}

	public void OnCancel(BaseEventData eventData)
	{
		HandleCancel();
	}
}
