/*
 * Runs the tutorial campaign map. Map progress and per-location completion bits live in the
 * session's campaign state, read and written through Progress and LocationCompletionStates. Start
 * numbers the locations and sizes the completion bits. It then records a win carried over in
 * DuelInfo by setting that location's bit, incrementing progress and saving, and sets up each
 * location's visuals. Complete advances the campaign's map index, resets the map state, creates an
 * AllyRewardInfo object carrying the reward allies and next scene, and loads the ending scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class TutorialMap : MonoBehaviour, ICancelHandler, IMenuButtonHandler
{
	public GameObject screenManagerObject;

	public string title;
	public string sequenceEnd;
	public string sequenceStartNext;

	[UnityAsset(typeof(CardPack), "asset")]
	public string[] rewardCharacters;
	public int numKeyLocations;

	public Sprite markerStory;
	public Sprite markerInvalid;
	public Sprite markerDisabled;

	public TutorialMapLocation[] locations;

	public MapCompleteMarker completeMarker;

	[SerializeField]
	private MapLocationDisplay locationDisplay;

	public static TutorialMap Current { get; private set; }

	void OnEnable()
	{
		Current = this;
		GameObject selection = null;

		// Select the next level to be played
		if (Progress > numKeyLocations)
		{
			selection = completeMarker.gameObject;
		}
		else
		{
			foreach (TutorialMapLocation location in locations)
			{
				if (Progress >= location.unlockPlayable)
				{
					selection = location.gameObject;
					break;
				}
			}
		}

		// This may pass null when no location qualifies, which clears the selection.
		EventSystem.current.SetSelectedGameObject(selection);
	}

	void OnDisable()
	{
		if (Current == this)
		{
			Current = null;
		}
	}

	public MapLocationDisplay LocationDisplay
	{
		get
		{
			return locationDisplay;
		}
	}

	public int Progress
	{
		get
		{
			return SessionManager.Instance.CampaignState.mapProgress;
		}
		set
		{
			SessionManager.Instance.CampaignState.mapProgress = value;
		}
	}

	public System.Collections.BitArray LocationCompletionStates
	{
		get
		{
			return SessionManager.Instance.CampaignState.mapLocationCompletion;
		}
		set
		{
			SessionManager.Instance.CampaignState.mapLocationCompletion = value;
		}
	}

	void Start()
	{
		// Assign unique indexes
		for (int i = 0; i < locations.Length; i++)
		{
			locations[i].LocationIndex = i;
		}

		// A fresh campaign state may hold no bit array or an empty one, and both cases end up
		// sized to the location count.
		if (LocationCompletionStates == null)
		{
			LocationCompletionStates = new System.Collections.BitArray(locations.Length);
		}

		if ((LocationCompletionStates.Length) == 0)
		{
			LocationCompletionStates.Length = locations.Length;
		}

		// If there's victory data available, assign it
		if (DuelInfo.Current != null)
		{
			if (DuelInfo.Current.Outcome == DuelOutcome.Win)
			{
				int victoryIndex = DuelInfo.Current.location.index;

				LocationCompletionStates[victoryIndex] = true;
				Progress++;
				// Progress and the completion bit are saved together right after the win is
				// recorded.
				SessionManager.Instance.Save();
			}

			// The duel info is destroyed in every case, so the same win is not counted again on
			// the next Start and a lost duel's info doesn't carry into the next tutorial duel.
			Destroy(DuelInfo.Current.gameObject);
		}

		// Assign completion states and setup visuals
		for (int i = 0; i < locations.Length; i++)
		{
			// Completion bits map to locations by array position, matching the LocationIndex
			// values assigned above.
			locations[i].completed = LocationCompletionStates[i];
			locations[i].Setup();
		}

		// Completion marker
		if (Progress == numKeyLocations)
		{
			// The marker is shown only when progress equals numKeyLocations exactly.
			completeMarker.Show();
		}
	}

	public void Complete()
	{
		SessionManager.Instance.CampaignState.mapIndex++;

		GameObject rewardObject = new GameObject("AllyRewardInfo");

		// Clearing the bit array makes the next Start allocate a fresh one for the next map.
		LocationCompletionStates = null;
		Progress = 0;

		AllyRewardInfo reward = rewardObject.AddComponent<AllyRewardInfo>();
		reward.allies = rewardCharacters;
		reward.nextScene = sequenceStartNext;

		Application.LoadLevel(sequenceEnd);
	}

	/// <summary>
	/// The menu button and cancel both open campaign options when they exist.
	/// </summary>
	public void OnMenuButton(BaseEventData eventData)
	{
		if (CampaignOptions.Current != null)
		{
			CampaignOptions.Current.Show();
		}
	}

	public void OnCancel(BaseEventData eventData)
	{
		if (CampaignOptions.Current != null)
		{
			CampaignOptions.Current.Show();
		}
	}
}
