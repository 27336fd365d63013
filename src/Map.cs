/*
 * Runs a campaign map. It restores which locations are done, applies the result of a duel that has
 * just ended, keeps markers for off-screen locations and ends the map once enough key locations
 * are won. Progress and the completion bits live in SessionManager's campaign state, so its Save
 * persists them. OnEnable sets Current before Start uses it. Complete either sends trial players
 * to the purchase scene or advances to the next map and clears this map's state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System;

/// <summary>
/// Describes a location on the map
/// </summary>
[System.Serializable]
public struct LocationInfo
{
	public int index;
	[UnityAsset(typeof(CardPack))]
	public string playerPack;
	[UnityAsset(typeof(CardPack))]
	public string barricadePack;
	[UnityAsset(typeof(CardPack))]
	public string[] enemyPacks;
	[UnityAsset(typeof(CardList))]
	public string[] rewards;
	public int rewardCount;
	public string[] popUps;

	/// <summary>
	/// Player and barricade packs start empty. With zero reward points rewards stays null;
	/// otherwise it holds the location's three reward card lists.
	/// </summary>
	public LocationInfo(MapLocation location)
	{
		index = location.LocationIndex;
		playerPack = string.Empty;
		barricadePack = string.Empty;
		enemyPacks = location.enemyPacks;
		popUps = location.popUps;
		rewardCount = location.rewardPoints;
		if (location.rewardPoints == 0) {
			rewards = null;
		} else {
			rewards = new string[]{location.rewardCards1, location.rewardCards2, location.rewardCards3};
		}
	}
}

public class Map : MonoBehaviour, ICancelHandler, IMenuButtonHandler {
	#region Inspector

	public GameObject screenManagerObject;
	public string title;
	public string sequenceEnd;
	public string sequenceStartNext;

	[UnityAsset(typeof(CardPack))]
	public string[] allyCharacters;

	[UnityAsset(typeof(CardPack))]
	public string[] rewardCharacters;

	/// <summary>
	/// Number of won non-repeatable locations needed to finish the map; once Progress reaches it,
	/// the complete marker is shown.
	/// </summary>
	public int numKeyLocations;

	public Sprite markerStory;
	public Sprite markerLoot;
	public Sprite markerInvalid;
	public Sprite markerDisabled;

	public MapLocation[] locations;
	public MapLocationOffscreenMarker[] offscreenMarkers;
	public GameObject offscreenMarkerRoot;
	public MapCompleteMarker completeMarker;

	private RectTransform offscreenBounds;

	#endregion

	[SerializeField]
	private MapLocationDisplay locationDisplay;

	public bool editableDeck = true;
	public bool editableAllies = true;

	#region monobehaviour

	private void OnEnable()
	{
		Current = this;
		int progress = Progress;
		GameObject toSelect = null;
		// Once the key locations are won, focus goes to the complete marker. Otherwise it goes to
		// the first non-repeatable location that is unlocked.
		if (progress >= numKeyLocations) {
			toSelect = completeMarker.gameObject;
		} else {
			foreach (MapLocation loc in locations) {
				if (!loc.repeatable && progress >= loc.unlockPlayable) {
					toSelect = loc.gameObject;
					break;
				}
			}
		}
		EventSystem.current.SetSelectedGameObject(toSelect);
	}

	private void OnDisable() {
		if (Current == this) {
			Current = null;
		}
	}

	#endregion

	public MapLocationDisplay LocationDisplay
	{
		get { return locationDisplay; }
	}

	public static Map Current { get; private set; }

	public int Progress
	{
		get
		{
			CampaignInfo info = SessionManager.Instance.CampaignState;
			return info.mapProgress;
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

	#region Pin visibility hiding

	private bool showLockedPins = true;
	private bool showCompletePins = true;

	/// <summary>
	/// Shows or hides the pins of locations not yet playable (Progress below unlockPlayable); a
	/// shown pin still needs Visible. Their off-screen markers are hidden either way.
	/// </summary>
	public bool ShowLockedPins
	{
		get { return showLockedPins; }
		set
		{
			showLockedPins = value;
			for (int i = 0; i < locations.Length; ++i) {
				if (Current.Progress < locations[i].unlockPlayable) {
					locations[i].gameObject.SetActive(value && locations[i].Visible);
					offscreenMarkers[i].gameObject.SetActive(false);
				}
			}
		}
	}

	public bool ShowCompletePins
	{
		get { return showCompletePins; }
		set
		{
			showCompletePins = value;
			for (int i = 0; i < locations.Length; ++i) {
				if (locations[i].completed) {
					locations[i].gameObject.SetActive(value && locations[i].Visible);
					offscreenMarkers[i].gameObject.SetActive(false);
				}
			}
		}
	}

	#endregion

	private void Start()
	{
		ShowLockedPins = true;
		ShowCompletePins = true;

		if (SessionManager.Instance.CampaignState.allies.Length != allyCharacters.Length) {
			// better make sure we don't have a selected ally out of bounds
			SessionManager.Instance.AlliesChanged = true;
		}

		SessionManager.Instance.CampaignState.allies = allyCharacters;
		if (allyCharacters.Length > 0 && SessionManager.Instance.CampaignState.SelectedAlly == -1) {
			SessionManager.Instance.CampaignState.SelectedAlly = 0;
		}

		// A win at a non-repeatable location sets its completion bit and adds one progress step;
		// repeatable wins add nothing. The DuelInfo is destroyed in every case, so each result is
		// applied once.
		if (DuelInfo.Current != null) {
			if (DuelInfo.Current.Outcome == DuelOutcome.Win) {
				int location = DuelInfo.Current.location.index;
				if (!locations[location].repeatable) {
					LocationCompletionStates[location] = true;
					Progress++;
				}
			}
			GameObject.Destroy(DuelInfo.Current.gameObject);
		}

		// Indices must match array positions, because a duel's location index is used to look up
		// locations.
		for (int i = 0; i < locations.Length; ++i) {
			locations[i].LocationIndex = i;
		}

		// A cleared or new campaign has no completion bits yet, so one bit per location is
		// created.
		if (LocationCompletionStates == null) {
			LocationCompletionStates = new System.Collections.BitArray(locations.Length);
		}

		if (LocationCompletionStates.Length == 0) {
			LocationCompletionStates.Length = locations.Length;
		}

		// Only non-repeatable locations read the stored bit.
		for (int i = 0; i < locations.Length; ++i) {
			if (!locations[i].repeatable) {
				locations[i].completed = LocationCompletionStates[i];
			}
			locations[i].Setup();
		}

		SessionManager.Instance.Save();

		offscreenBounds = offscreenMarkerRoot.transform as RectTransform;

		if (numKeyLocations > 0 && Progress >= numKeyLocations) {
			completeMarker.Show();
		}

		foreach (MapLocationOffscreenMarker offscreenMarker in offscreenMarkers) {
			offscreenMarker.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Starts at an unreachable position so the first Update always places markers; after that they
	/// are recomputed only when the map moves.
	/// </summary>
	private Vector3 oldPosition = new Vector3(0f, 0f, float.MaxValue);
	private Vector3[] locationCorners = new Vector3[4];
	private Vector3[] boundsCorners = new Vector3[4];
	/// <summary>
	/// Checks each unfinished location that is visible at the current Progress against the marker
	/// area. Unity returns corners as bottom-left, top-left, top-right, bottom-right, so [0] gives
	/// the left and bottom edges, [1] the top and [2] the right. A location to the left of and
	/// below the area gets offsets -1,-1 and a SouthWest marker at the area's bottom-left corner.
	/// </summary>
	private void Update()
	{
		if (transform.position != oldPosition) {
			oldPosition = transform.position;
			offscreenBounds.GetWorldCorners(boundsCorners);

			for (int i = 0; i < locations.Length; ++i) {
				if (!locations[i].completed && Progress >= locations[i].unlockVisible) {
					RectTransform locationBounds = locations[i].transform as RectTransform;
					locationBounds.GetWorldCorners(locationCorners);

					// determine which side of the screen we're off the edge of, and where to put the offscreen marker
					int horizontalOffset = 0, verticalOffset = 0;
					Vector3 offscreenPosition = new Vector3(0f, 0f, locationCorners[0].z);
					if (locationCorners[0].x < boundsCorners[0].x) {
						horizontalOffset = -1;
						offscreenPosition.x = boundsCorners[0].x;
					} else if (locationCorners[2].x > boundsCorners[2].x) {
						horizontalOffset = 1;
						offscreenPosition.x = boundsCorners[2].x;
					}

					if (locationCorners[0].y < boundsCorners[0].y) {
						verticalOffset = -1;
						offscreenPosition.y = boundsCorners[0].y;
					} else if (locationCorners[1].y > boundsCorners[1].y) {
						verticalOffset = 1;
						offscreenPosition.y = boundsCorners[1].y;
					}

					// off a single edge only: centre the marker on the location along that edge
					if (offscreenPosition.x == 0f && offscreenPosition.y != 0f) {
						offscreenPosition.x = (locationCorners[0].x + locationCorners[2].x) * 0.5f;
					}
					if (offscreenPosition.y == 0f && offscreenPosition.x != 0f) {
						offscreenPosition.y = (locationCorners[0].y + locationCorners[1].y) * 0.5f;
					}

					// update locations
					if (horizontalOffset == 0 && verticalOffset == 0) {
						offscreenMarkers[i].HideOffscreenMarker();
						locations[i].gameObject.SetActive(true);
					} else {
						// The case where both offsets are zero was handled above, so every
						// remaining pair maps to one of the eight directions.
						MapDirection dir = MapDirection.None;
						switch (horizontalOffset) {
						case -1:
							switch (verticalOffset) {
							case -1:
								dir = MapDirection.SouthWest;
								break;
							case 0:
								dir = MapDirection.West;
								break;
							case 1:
								dir = MapDirection.NorthWest;
								break;
							}
							break;
						case 0:
							switch (verticalOffset) {
							case -1:
								dir = MapDirection.South;
								break;
							case 1:
								dir = MapDirection.North;
								break;
							}
							break;
						case 1:
							switch (verticalOffset) {
							case -1:
								dir = MapDirection.SouthEast;
								break;
							case 0:
								dir = MapDirection.East;
								break;
							case 1:
								dir = MapDirection.NorthEast;
								break;
							}
							break;
						}
						offscreenMarkers[i].ShowOffscreenMarker(dir, offscreenPosition, locations[i]);
						locations[i].gameObject.SetActive(false);
					}
				}
			}
		}
	}

	public void Complete()
	{
		// Trial builds go to the purchase scene, with a reminder object naming the scenes for
		// success and failure.
		if (GamePlatform.Instance.IsTrial) {
			GameObject newObject = new GameObject( "PurchaseReminderInfo" );
			PurchaseReminderInfo reminder = newObject.AddComponent < PurchaseReminderInfo > ();
			reminder.successLevel = "SceneStartup";
			reminder.failLevel = "SceneStory";
			reminder.source = PurchaseReminderInfo.ReminderType.Campaign;
			Application.LoadLevel("ScenePurchase");
		} else {
			// Moves to the next map and clears this map's progress; Start rebuilds the null
			// completion bits. The reward object carries the reward allies and the scene that
			// follows the end sequence.
			SessionManager.Instance.CampaignState.mapIndex++;
			GameObject newObject = new GameObject( "AllyRewardInfo" );
			LocationCompletionStates = null;
			Progress = 0;
			AllyRewardInfo rewardInfo = newObject.AddComponent < AllyRewardInfo > ();
			rewardInfo.allies = rewardCharacters;
			rewardInfo.nextScene = sequenceStartNext;
			Application.LoadLevel(sequenceEnd);
		}
	}

	public void OnMenuButton(UnityEngine.EventSystems.BaseEventData eventData)
	{
		if (CampaignOptions.Current != null) {
			CampaignOptions.Current.Show();
		}
	}

	public void OnCancel(UnityEngine.EventSystems.BaseEventData eventData)
	{
		if (CampaignOptions.Current != null) {
			CampaignOptions.Current.Show();
		}
	}
}
