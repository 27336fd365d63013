/*
 * Lets the player edit one of a faction's saved decks by choosing how many of each inventory card
 * to use. Start loads the faction's parameters, copies the inventory into Editing, makes one row
 * per card, fills the counts from the current deck and builds collapsible grouped sections. Rows
 * write their counts straight into Editing and mark the builder dirty. The dirty flag and the
 * total count decide whether Reset and Save are enabled. Saving stores the non-zero entries as the
 * current deck, and changing Index reloads the counts and saves the session.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System.Collections.Generic;
using System;


public class DeckBuilder : MonoBehaviour, ICancelHandler, IPauseButtonHandler, IMenuButtonHandler
{
	private DeckBuilderParameters parameters;

	/// <summary>
	/// Awake destroys any later copy, so rows and splitters reach the single builder through this
	/// property.
	/// </summary>
	public static DeckBuilder Current { get; private set; }

	public GameObject listElementPrefab;
	public GameObject listDividerPrefab;

	public Button buttonSave;
	public Button buttonReset;
	public Button buttonIndex;

	public Text textSave;
	public Text textIndex;

	public VerticalLayoutGroup layout;

	public Faction faction;
	
	/// <summary>
	/// Rows are keyed by card resource name, the same key a deck's entries use to find their row in
	/// ResetElements.
	/// </summary>
	private Dictionary<string, DeckBuilderListElement> elements = new Dictionary<string, DeckBuilderListElement>();
	private DeckBuilderSplitter[] splitters;
	private bool dirty;

	private CardModel inspecting;

	private Color cannotSave = new Color(0.75f, 0f, 0f);

	private CardComparer cardComparer = new CardComparer();
	/// <summary>
	/// Orders rows by card class, then by title. The class result is scaled by 100 so it outweighs
	/// the title result while that stays below 100 in magnitude; for example class -1 and title +1
	/// give -99, so x sorts first.
	/// </summary>
	private class CardComparer : IComparer<DeckBuilderListElement> {
		public int Compare(DeckBuilderListElement x, DeckBuilderListElement y) {
			int result = 100*x.Card.cardClass.CompareTo(y.Card.cardClass);
			result += x.Card.title.CompareTo(y.Card.title);

			return result;
		}
	}

	#region MonoBehaviour

	private void Awake()
	{
		if (Current != null) {
			GameObject.Destroy(gameObject);
		} else {
			Current = this;
		}
	}

	private void OnDestroy()
	{
		if (Current == this) {
			Current = null;
		}
	}

	private void OnDisable()
	{
		PopupController.Current.Hide();
		
		if (inspecting != null) {
			GameObject.Destroy(inspecting.gameObject);
		}
	}

	#endregion

	public CardList Editing { get; set; }

	/// <summary>
	/// Stored in the campaign state, so SessionManager.Save persists it. Setting it discards
	/// unsaved edits because the counts are reloaded from the chosen deck.
	/// </summary>
	public int Index
	{
		get
		{
			SessionManager session = SessionManager.Instance;
			return session.CampaignState.CurrentDeckIndex;
		}
		set
		{
			SessionManager session = SessionManager.Instance;
			session.CampaignState.CurrentDeckIndex = value;
			textIndex.text = string.Format("{0}/{1}", (Index + 1), parameters.decks.Length);

			ResetElements();
			session.Save();
		}
	}

	public bool IsDirty
	{
		get { return dirty; }
		// Reset is available only while there are unsaved edits, and Save is re-checked on every
		// change.
		set
		{
			dirty = value;
			buttonReset.interactable = dirty;
			CheckSaveable();
		}
	}

	/// <summary>
	/// Parameters must be loaded before BuildElements reads the inventory and decks, and the rows
	/// must exist before CreateElementListView groups them.
	/// </summary>
	private void Start()
	{
		parameters = SessionManager.Instance.GetDeckBuilderParameters(faction);
		Editing = ScriptableObject.CreateInstance<CardList>();

		BuildElements();
		CheckSaveable();

		CreateElementListView();
		StartCoroutine(DeferredActivate());
		textIndex.text = string.Format("{0}/{1}", (Index + 1), parameters.decks.Length);
	}

	/// <summary>
	/// Waits one frame, then activates every splitter made by CreateElementListView.
	/// </summary>
	private System.Collections.IEnumerator DeferredActivate()
	{
		yield return null;
		foreach (DeckBuilderSplitter splitter in splitters) {
			splitter.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Copying the inventory makes Editing.cards and the rows share indices: row i edits entry i,
	/// and its Available is the inventory count. A card name repeated in the inventory makes the
	/// dictionary Add throw.
	/// </summary>
	public void BuildElements()
	{
		Editing.Copy(parameters.inventory);

		for (int i = 0; i < Editing.cards.Count; ++i) {
			CardListElement cardElement = Editing.cards[i];
			Card card = Resources.Load<Card>(cardElement.card);
			DeckBuilderListElement element = (Instantiate(listElementPrefab) as GameObject).GetComponent<DeckBuilderListElement>();
			element.Card = card;
			element.Index = i;
			element.Available = cardElement.number;
			elements.Add(cardElement.card, element);
		}

		ResetElements(true);
	}

	/// <summary>
	/// Zeroes every row, then takes the counts from the current deck. Each deck entry must name an
	/// inventory card, or the lookup throws. Counts are clamped to the inventory amount by NumUsed.
	/// Those writes mark the builder dirty, so the flag is cleared afterwards.
	/// </summary>
	public void ResetElements(bool silent = true)
	{
		foreach (DeckBuilderListElement e in elements.Values) {
			e.NumUsed = 0;
		}
		CardList deck = parameters.decks[Index];
		foreach (CardListElement element in deck.cards) {
			elements[element.card].NumUsed = element.number;
		}

		IsDirty = false;

		if (!silent) {
			AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
		}
	}

	/// <summary>
	/// Save needs exactly 20 cards and unsaved changes. The counter updates regardless: with 7
	/// cards it reads "07/20" in red and Save stays disabled.
	/// </summary>
	public bool CheckSaveable()
	{
		bool save = (Editing.Count == 20) && IsDirty;

		textSave.color = Editing.Count == 20 ? Color.black : cannotSave;
		textSave.text = Editing.Count.ToString("D2") + "/20";
		buttonSave.interactable = save;

		return save;
	}

	/// <summary>
	/// Builds a fresh list holding only entries with a non-zero count, puts it in the current deck
	/// slot and hands the parameters back to the session manager.
	/// </summary>
	public void SaveDeck()
	{
		CardList deck = ScriptableObject.CreateInstance<CardList>();
		foreach (CardListElement element in Editing.cards) {
			if (element.number > 0) {
				deck.cards.Add(element);
			}
		}

		parameters.decks[Index] = deck;
		SessionManager.Instance.ApplyDeckBuilderParameters(parameters, faction);
		IsDirty = false;
		AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
	}

	public void CycleIndex()
	{
		// Wraps to the first deck: with 3 decks, index 2 becomes (2+1)%3 = 0.
		Index = (Index + 1) % parameters.decks.Length;
		AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
	}

	/// <summary>
	/// Sorts the rows, groups them by simple class and creates one splitter per group, linking
	/// neighbouring splitters through Previous and Next. Each group's rows are parented to the
	/// layout right after their splitter, so they appear under its header in class-then-title
	/// order.
	/// </summary>
	public void CreateElementListView()
	{
		List<DeckBuilderListElement> elementList = new List<DeckBuilderListElement>( elements.Count );
		foreach (DeckBuilderListElement e in elements.Values) {
			elementList.Add(e);
		}
		elementList.Sort(cardComparer);

		Dictionary<string, List<DeckBuilderListElement>> dictElements = new Dictionary<string, List<DeckBuilderListElement>>();
		foreach (DeckBuilderListElement e in elementList) {
			string dividerName = e.Card.simpleClass.ToString();
			if (!dictElements.ContainsKey(dividerName)) {
				dictElements.Add(dividerName, new List<DeckBuilderListElement>());
			}
			dictElements[dividerName].Add(e);
		}

		DeckBuilderSplitter previous = null;
		List<DeckBuilderSplitter> newSplitters = new List<DeckBuilderSplitter>();
		foreach (string dividerName in dictElements.Keys) {
			GameObject divider = GameObject.Instantiate(listDividerPrefab) as GameObject;
			divider.transform.SetParent(layout.transform, false);
			DeckBuilderSplitter splitter = divider.GetComponent<DeckBuilderSplitter>();
			newSplitters.Add(splitter);
			if (previous != null) {
				previous.Next = splitter;
				splitter.Previous = previous;
			}
			previous = splitter;

			splitter.Children = dictElements[dividerName].ToArray();
			splitter.captionName.text = dividerName;

			foreach (DeckBuilderListElement e in dictElements[dividerName]) {
				e.gameObject.transform.SetParent(layout.transform, false);
			}
		}
		splitters = newSplitters.ToArray();

		if (splitters.Length > 0) {
			SetStartingConnections();
		}
	}

	/// <summary>
	/// Navigation is a struct, so each copy is changed and assigned back. Up from the first
	/// splitter leads to the index button, and down from the index, reset and save buttons leads to
	/// that splitter.
	/// </summary>
	private void SetStartingConnections()
	{
		Selectable selectable = splitters[0].GetComponent<Selectable>();
		Navigation navigation = selectable.navigation;
		navigation.selectOnUp = buttonIndex;
		selectable.navigation = navigation;

		navigation = buttonIndex.navigation;
		navigation.selectOnDown = selectable;
		buttonIndex.navigation = navigation;

		navigation = buttonReset.navigation;
		navigation.selectOnDown = selectable;
		buttonReset.navigation = navigation;

		navigation = buttonSave.navigation;
		navigation.selectOnDown = selectable;
		buttonSave.navigation = navigation;

		foreach(DeckBuilderSplitter splitter in splitters) {
			splitter.SetUpChildConnections();
		}
	}

	public void InspectCard(Card card)
	{
		Debug.Log("Inspecting card: " + card.title);

		inspecting = CardFactory.Instance.CreateCardInstance(card);
		PopupController.Current.Show(
			inspecting, 
			0f,
			null,
			OnHidePopup);
	}

	/// <summary>
	/// Destroys the card instance that InspectCard made for the popup.
	/// </summary>
	private void OnHidePopup()
	{
		GameObject.Destroy(inspecting.gameObject);
		inspecting = null;
		AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
	}

	public void PlayButtonSound()
	{
		AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
	}

	#region Button Events

	private void OnEnable()
	{
		Button toSelect = buttonIndex;
		EventSystem.current.SetSelectedGameObject(toSelect.gameObject);
	}

	public void HandleScrollRectSelect()
	{
	}

	/// <summary>
	/// Rows and splitters forward cancel here, so cancel anywhere returns focus to the index
	/// button.
	/// </summary>
	public void OnCancel(UnityEngine.EventSystems.BaseEventData eventData)
	{
		Button toSelect = buttonIndex;
		EventSystem.current.SetSelectedGameObject(toSelect.gameObject);
	}

	public void OnMenuButton(UnityEngine.EventSystems.BaseEventData eventData)
	{
		if (CampaignOptions.Current != null) {
			CampaignOptions.Current.Show();
		} else {
			Button toSelect = buttonIndex;
			EventSystem.current.SetSelectedGameObject(toSelect.gameObject);
		}
	}

	public void OnPauseButton(UnityEngine.EventSystems.BaseEventData eventData)
	{
		if (CampaignOptions.Current != null) {
			CampaignOptions.Current.Show();
		} else {
			Button toSelect = buttonIndex;
			EventSystem.current.SetSelectedGameObject(toSelect.gameObject);
		}
	}

	#endregion

}
