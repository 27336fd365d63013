using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Table slot view. Its model's children (attachments) fill a fixed pool of child objects, and its
/// pointer and navigation input goes to TableController and DuelManager.
/// </summary>
public class TableCardView : CardView, IEndDragHandler, IBeginDragHandler, ILongClickHandler {
	public CardRow row;
	public int column;
	public GameObject selectionMarker, highlightMarker, stunnedMarker;

	public GameObject[] childObjects;

	[SerializeField]private Text[] m_ChildCaptions;

	/// <summary>
	/// Setting Voided to false does not restore the alpha; the view stays faded.
	/// </summary>
	private bool voided = false;
	public bool Voided {
		get {
			return voided;
		}
		set {
			voided = value;
			if (voided) {
				SetAlpha(0.25f);
			}
		}
	}


	protected override void ResetNavigationLinks() {
		base.ResetNavigationLinks();
		
		// Neighbours that fall off the grid or are voided come back null from GetTableView, so
		// navigation stops at gaps.
		LinkedViews[(int)LinkDirection.Left] = TableController.Current.GetTableView(row, column-1);
		LinkedViews[(int)LinkDirection.Right] = TableController.Current.GetTableView(row, column+1);
		LinkedViews[(int)LinkDirection.Up] = TableController.Current.GetTableView(row-1, column);
		LinkedViews[(int)LinkDirection.Down] = TableController.Current.GetTableView(row+1, column);
	}

	/// <summary>
	/// The first assignment happens at once. Later swaps play the Disappear animation and wait one
	/// second before taking the new model.
	/// </summary>
	protected override void SwitchModel(CardModel model) {

		//if this is the first model assignment, there's nothing to remove, just instantiate by default
		if (Model == null) {
			base.SwitchModel(model);
			if (Model != null) {
				Model.Children.onAdd += new TrackableLinkedList<CardModel>.AddHandler(ChildAddHandler);
				Model.Children.onRemove += new TrackableLinkedList<CardModel>.RemoveHandler(ChildRemoveHandler);
				SetChildrenFromNode(Model.Children.First, 0);
			}
		}
		else {
			animator.SetTrigger("Disappear");
			StartCoroutine(ModelSwitchDelay(model));
		}
	}

	IEnumerator ModelSwitchDelay(CardModel model) {
		// Handlers are unhooked only after the wait, so child changes on the old model during that
		// second still redraw this view.
		yield return new WaitForSeconds(1f);

		//if Model already exists, unlink children delegates
		if (Model != null) {
			// The old list's handlers are removed before the switch, so the old model can no
			// longer drive this view.
			Model.Children.onAdd -= ChildAddHandler;
			Model.Children.onRemove -= ChildRemoveHandler;
		}
		
		base.SwitchModel(model);
		
		//if new Model is not null, refresh children on a new node
		if (Model != null) {
			Model.Children.onAdd += new TrackableLinkedList<CardModel>.AddHandler(ChildAddHandler);
			Model.Children.onRemove += new TrackableLinkedList<CardModel>.RemoveHandler(ChildRemoveHandler);
			SetChildrenFromNode(Model.Children.First, 0);
		}
	}

	private void ChildAddHandler(TrackableLinkedList<CardModel> list, LinkedListNode<CardModel> added) {
		// Any add or remove redraws every child slot from the head of the list rather than
		// patching one index.
		SetChildrenFromNode(list.First, 0);
		ResetCaptions();
	}

	private void ChildRemoveHandler(TrackableLinkedList<CardModel> list, CardModel removed) {
		SetChildrenFromNode(list.First, 0);
		ResetCaptions();
	}

	/// <summary>
	/// Fills up the objects with children (attachments, rope segments) models, given a node to iterate from.
	/// </summary>
	/// <param name="node">Node.</param>
	/// <param name="index">Index.</param>
	private void SetChildrenFromNode(LinkedListNode<CardModel> node, int index) {
		// Indexes from the end of the list to the end of the pool are cleared and hidden, so slots
		// left by a shorter list disappear; children beyond the pool are not shown.
		if (node == null || index >= childObjects.Length) {
			//hide remaining visuals/captions from the selected starting index
			for (int i = index; i < childObjects.Length; i++) {
				//set object's texture to null if at the end
				childObjects[i].GetComponent<Renderer>().material.mainTexture = null;
				childObjects[i].SetActive(false);
				m_ChildCaptions[i].text = string.Empty;
				m_ChildCaptions[i].transform.parent.gameObject.SetActive(false);
			}
			return;
		}
		else {
			//begin recursive item assignment
			childObjects[index].GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture2D>(node.Value.CardImage);
			childObjects[index].SetActive(true);
			m_ChildCaptions[index].transform.parent.gameObject.SetActive(true);
			m_ChildCaptions[index].text = node.Value.Title;

			SetChildrenFromNode(node.Next, index = index+1);
		}
	}

	public void HandleMouseOver() {
		if (!DuelManager.Instance.IsFocused) {
			DuelManager.Instance.HighlightCard(this);
		}
		else {
			DuelManager.Instance.DelayedHighlightCard(this);
		}
	}

	/// <summary>
	/// Extension of the icons with stuns.
	/// </summary>
	protected override void SetUpIcons() {
		base.SetUpIcons();

		stunnedMarker.SetActive(Model.stringProperties.ContainsKey("stunned"));
	}

	public void Highlight() {
	}
	public void Unhighlight() {
	}

	protected override void SetSelectable(bool selectable) {
		base.SetSelectable(selectable);
		selectionMarker.SetActive(selectable);
	}

	public void ShowSelectedMarker(bool show) {
		highlightMarker.SetActive(show);
	}

	public void HandlePointerDown(BaseEventData data) {
		if (Selectable) {
			DuelManager.Instance.HandleCardPointerDown(this);
		}
	}
	public void HandlePointerUp(BaseEventData data) {
		// A drag or pinch clears Clickable, so a release that ends a pan is not taken as a card
		// click.
		if (TableController.Current.Clickable) {
			PointerEventData pData = data as PointerEventData;
			switch (pData.button) {
				case PointerEventData.InputButton.Left:
					if (Selectable) {
						DuelManager.Instance.HandleCardPointerUp(this);
					}
					break;
				case PointerEventData.InputButton.Right:
					DuelManager.Instance.InspectCard(Model);
					break;
			}
			// Selection goes back to the table controller so its cancel, move and submit handlers
			// keep getting keyboard and pad events.
			EventSystem.current.SetSelectedGameObject(TableController.Current.gameObject);
		}
	}
	public void HandleScroll(BaseEventData data) {
		TableController.Current.HandleScroll(data);
	}
	public void HandleDrag(BaseEventData data) {
		TableController.Current.HandleDrag(data);
	}
	public void HandleMove(BaseEventData data) {
		TableController.Current.HandleMove(data);
	}
	public void HandleSubmit(BaseEventData data) {
		if (Selectable && TableController.Current.Clickable) {
			TableController.Current.HandleSubmit(data);
		}
	}
	public void OnLongClick(PointerEventData eventData) {
		if (TableController.Current.Clickable) {
			DuelManager.Instance.InspectCard(Model);
		}
	}

	public void OnBeginDrag(PointerEventData eventData) {
		TableController.Current.OnBeginDrag(eventData);
	}
	public void OnEndDrag(PointerEventData eventData) {
		TableController.Current.OnEndDrag(eventData);
	}
}
