using System;
using System.Collections;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;
#pragma warning disable 0649

/// <summary>
/// Flavour text display component for debug maps. Retrieves info from associated MapLocation.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class MapLocationDisplay : MonoBehaviour, IMenuButtonHandler {

	/// <summary>
	/// Unity doesn't serialize dictionary data structures -- use inner structs to hold paired data
	/// </summary>
	[Serializable]
	public struct LocationTexture {
		public MapDistrict district;
		public Sprite texture;
	}

	private CanvasGroup infoGroup;
	private MapLocation location;
	private String level;
	private bool tutorial = false;
	private GameObject previousSelection;

	[SerializeField]
	private Text captionName;
	[SerializeField]
	private Text captionDistrict;
	[SerializeField]
	private TextFitter captionDescription;
	[SerializeField]
	private Text captionBooster;
	[SerializeField]
	private GameObject rewardGroup;
	[SerializeField]
	private Image[] difficultyStars;
	[SerializeField]
	private Image[] rewardIcons;

	[SerializeField]
	private Sprite starFull;
	[SerializeField]
	private Sprite starEmpty;
	[SerializeField]
	private Sprite[] rewardSprites;

	[SerializeField]
	private Image cardImage;
	[SerializeField]
	private LocationTexture[] cardTextures;

	[SerializeField]
	private Button[] buttons;
	[SerializeField]
	private GameObject selection;

	/// <summary>
	/// Initialises references
	/// </summary>
	void Awake(){
		infoGroup = GetComponent<CanvasGroup>();
	}
	
	/// <summary>
	/// Hides.
	/// </summary>
	void Start(){
		infoGroup.alpha = 0;
		infoGroup.blocksRaycasts = false;
		infoGroup.interactable = false;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides.
	/// </summary>
	void OnDisable(){
		StopAllCoroutines();
		infoGroup.alpha = 0;
		infoGroup.blocksRaycasts = false;
		infoGroup.interactable = false;
		location = null;
		level = null;
	}

	/// <summary>
	/// Updates info on display and shows.
	/// </summary>
	/// <param name="location">Location.</param>
	public void DisplayLocationInfo(MapLocation location, String endLevel){
		gameObject.SetActive(true);
		// The fades step by the scaled Time.deltaTime, so a time scale of 0 left by a paused
		// screen would stop the fade loop from ever advancing.
		Time.timeScale = 1;
		
		this.location = location;
		level = endLevel;
		tutorial = false;
	
		// Every entry is checked, so with duplicate districts the last match wins; with no match
		// the sprite from the previous display stays.
		foreach (LocationTexture pair in cardTextures){
			if (pair.district == location.district){
				cardImage.sprite = pair.texture;
			}
		}
	
		captionName.text = location.title;
		captionDescription.UnformattedText = location.description;
		captionBooster.text = "Booster: " + location.booster;
		captionDistrict.text = location.district.ToString();

		// Needs at least five star images. A difficulty of 0 or less shows all empty stars, and 5
		// or more shows all full.
		for (int i = 0; i < 5; ++i){
			difficultyStars[i].sprite = i < location.difficulty ? starFull : starEmpty;
		}

		rewardGroup.SetActive(true);
		// rewardSprites needs at least five entries, because indices 0 to 4 can be returned.
		rewardIcons[0].sprite = rewardSprites[GetRewardSpriteIndex(location.rewardCards1)];
		rewardIcons[1].sprite = rewardSprites[GetRewardSpriteIndex(location.rewardCards2)];
		rewardIcons[2].sprite = rewardSprites[GetRewardSpriteIndex(location.rewardCards3)];

		// StopCoroutine with a name only stops coroutines started by name, so ShowGroup and
		// HideGroup must keep being started with strings.
		StopCoroutine("HideGroup");
		StartCoroutine("ShowGroup");
	}

	/// <summary>
	/// Updates info on display and shows.
	/// </summary>
	/// <param name="location">Location.</param>
	public void DisplayTutorialInfo(TutorialMapLocation location, String level){
		gameObject.SetActive(true);
		Time.timeScale = 1;

		// location is not assigned here, because the tutorial path in HandleInvestigate only uses
		// level.
		this.level = level;
		tutorial = true;
	
		foreach (LocationTexture pair in cardTextures){
			if (pair.district == location.district){
				cardImage.sprite = pair.texture;
			}
		}
	
		captionName.text = location.title;
		captionDescription.UnformattedText = location.description;
		captionBooster.text = "Booster: " + location.booster;
		captionDistrict.text = location.district.ToString();

		for (int i = 0; i < 5; ++i){
			difficultyStars[i].sprite = i < location.difficulty ? starFull : starEmpty;
		}

		rewardGroup.SetActive(false);

		StopCoroutine("HideGroup");
		StartCoroutine("ShowGroup");
	}

	/// <summary>
	/// Determines the loaded sprite index corresponding to a reward card given.
	/// </summary>
	/// <returns>The index.</returns>
	private int GetRewardSpriteIndex(String reward){
		if (reward.Contains("Barricade")){
			return 0;
		} else if (reward.Contains("General")){
			return 1;
		} else if (reward.Contains("GunsMod")){
			return 3;
		} else if (reward.Contains("Guns")){
			return 2;
		} else if (reward.Contains("Melee")){
			return 4;
		} 
		// Unmatched rewards get the same icon as Barricade.
		return 0;
	}

	/// <summary>
	/// Handler for when player selects to investigate. Sets duel manager location and level.
	/// </summary>
	public void HandleInvestigate(){
		// Tutorial levels load the scene straight from its name. Map locations go through the duel
		// manager with a LocationInfo built from the stored location.
		if (tutorial){
			Application.LoadLevel(level);
		} else {
			DuelManager.Instance.StartDuel(new LocationInfo(location), level);
		}
	}

	/// <summary>
	/// Triggered by investigation cancellation. Hides.
	/// </summary>
	public void HandleCancel(){
		StopCoroutine("ShowGroup");
		StartCoroutine("HideGroup");
		// The fields are cleared at once, while the fade out still runs for about half a second.
		location = null;
		level = null;
	}

	/// <summary>
	/// Smoothly switches to visible alpha. Resets event selection to default.
	/// </summary>
	/// <returns>Processing handle.</returns>
	private IEnumerator ShowGroup(){
		infoGroup.interactable = true;
		// Kept so HideGroup can give focus back to whatever was selected before the panel opened.
		previousSelection = EventSystem.current.currentSelectedGameObject;
		EventSystem.current.SetSelectedGameObject(null);
		infoGroup.blocksRaycasts = true;
		// Alpha rises by twice the frame time, so 0 to 1 takes about 0.5 s. At 60 fps that is
		// about 0.033 per frame, or roughly 29 frames.
		while (infoGroup.alpha < 0.95){
			yield return null;
			infoGroup.alpha += Time.deltaTime * 2;
		}
		infoGroup.alpha = 1;
		// Default selection is set only once fully visible, so input cannot act on a half-faded
		// panel.
		EventSystem.current.SetSelectedGameObject(selection);
	}

	/// <summary>
	/// Smoothly switches to invisible alpha.
	/// </summary>
	/// <returns>Proccessing handle.</returns>
	IEnumerator HideGroup(){
		infoGroup.interactable = false;
		EventSystem.current.SetSelectedGameObject(null);
		while (infoGroup.alpha > 0.05){
			yield return null;
			infoGroup.alpha -= Time.deltaTime * 2;
		}
		infoGroup.alpha = 0;
		infoGroup.blocksRaycasts = false;
		gameObject.SetActive(false);
		EventSystem.current.SetSelectedGameObject(previousSelection);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Handler for menu input event. Calls investigation cancel.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnMenuButton(BaseEventData eventData){
		HandleCancel();
	}

	/// <summary>
	/// True if visible, false otherwise.
	/// </summary>
	/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
	public bool Visible {
		// True during a fade in either direction, not only when fully shown.
		get { return infoGroup.alpha != 0; }
	}
}
#pragma warning restore 0649
