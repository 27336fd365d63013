/*
 * A collapsible header for one group of deck-builder rows that also maintains controller
 * navigation for the list. The builder assigns Children, Previous and Next. Toggling shows or
 * hides the rows and rewires the up and down links between this header, its rows and the next
 * header.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;



public class DeckBuilderSplitter : MonoBehaviour, ISubmitHandler, ICancelHandler {
	public Button buttonExpand;
	public Image buttonExpandImage;
	public Text captionName;
	public Sprite spriteOpen;
	public Sprite spriteClosed;

	public bool Expanded { get; set; }
	public DeckBuilderListElement[] Children { get; set; }
	public DeckBuilderSplitter Previous { get; set; }
	public DeckBuilderSplitter Next { get; set; }
	public Selectable Selectable { get; private set; }

	#region MonoBehaviour

	private void Awake()
	{
		Selectable = GetComponent<Selectable>();
	}

	/// <summary>
	/// Expanded starts false, so this first toggle opens the section.
	/// </summary>
	private void Start()
	{
		ToggleExpanded();
		SetSprite();
	}

	#endregion

	private void SetSprite()
	{
		if (Expanded) {
			buttonExpandImage.sprite = spriteOpen;
		} else {
			buttonExpandImage.sprite = spriteClosed;
		}
	}

	public void ToggleExpanded()
	{
		Expanded = !Expanded;
		if (Children != null) {
			foreach (DeckBuilderListElement element in Children) {
				element.gameObject.SetActive(Expanded);
			}
		}
		SetSprite();

		// When the section is open and has rows, down goes to the first row and the next header's
		// up goes to the last row. In every other case, including an open section with no rows,
		// this header and the next one link directly.
		if (Expanded && Children.Length > 0) {
			Navigation navigation = Selectable.navigation;
			navigation.selectOnDown = Children[0].GetComponent<Selectable>();
			Selectable.navigation = navigation;
			if (Next != null) {
				navigation = Next.Selectable.navigation;
				navigation.selectOnUp = Children[Children.Length - 1].GetComponent<Selectable>();
				Next.Selectable.navigation = navigation;
			}
		} else if (Next != null) {
			Navigation navigation = Selectable.navigation;
			navigation.selectOnDown = Next.Selectable;
			Selectable.navigation = navigation;

			navigation = Next.Selectable.navigation;
			navigation.selectOnUp = Selectable;
			Next.Selectable.navigation = navigation;
		}
	}

	/// <summary>
	/// Chains the rows in order between this header and the next one. With three rows, row 0 links
	/// up to the header and down to row 1, row 2 links up to row 1 and down to the next header, and
	/// the loop gives row 1 both neighbours. With one row, first and last are the same object, so
	/// it links up to the header and down to the next header.
	/// </summary>
	public void SetUpChildConnections()
	{
		if (Children.Length == 0) {
			return;
		}

		DeckBuilderListElement firstChild = Children[0];
		DeckBuilderListElement lastChild = Children[Children.Length - 1];

		Selectable selectable = firstChild.GetComponent<Selectable>();
		Navigation firstChildNavigation = selectable.navigation;
		firstChildNavigation.selectOnUp = Selectable;
		if (Children.Length > 1) {
			firstChildNavigation.selectOnDown = Children[1].GetComponent<Selectable>();
		}
		selectable.navigation = firstChildNavigation;

		selectable = lastChild.GetComponent<Selectable>();
		Navigation lastChildNavigation = selectable.navigation;
		if (Children.Length > 1) {
			lastChildNavigation.selectOnUp = Children[Children.Length - 2].GetComponent<Selectable>();
		}
		if (Next != null) {
			lastChildNavigation.selectOnDown = Next.Selectable;
		}
		selectable.navigation = lastChildNavigation;

		for (int i = 1; i <= Children.Length - 2; ++i) {
			selectable = Children[i].GetComponent<Selectable>();
			Navigation nav = selectable.navigation;
			nav.selectOnUp = Children[i-1].GetComponent<Selectable>();
			nav.selectOnDown = Children[i + 1].GetComponent<Selectable>();
			selectable.navigation = nav;
		}
	}

	#region Button Events

	/// <summary>
	/// Opens only if closed, then reselects the header 0.05 seconds later.
	/// </summary>
	public void HandleOpenSelect()
	{
		if (!Expanded) {
			ToggleExpanded();
		}
		Invoke("SelectRoot", 0.05f);
	}

	public void HandleCloseSelect()
	{
		if (Expanded) {
			ToggleExpanded();
		}
		Invoke("SelectRoot", 0.05f);
	}

	private void SelectRoot()
	{
		EventSystem.current.SetSelectedGameObject(gameObject);
	}

	#endregion

	#region Event Handlers

	public void OnSubmit(BaseEventData eventData)
	{
		ToggleExpanded();
	}

	public void OnCancel(BaseEventData eventData)
	{
		DeckBuilder.Current.OnCancel(eventData);
	}

	#endregion
}
