/*
 * Builds the duel table of card views and routes pointer, drag, scroll, navigation and button
 * input to the camera, DuelManager or the turn options panel. Start creates one view per layout
 * slot and records its row and column, which GetTableView later maps back to the view. Clickable
 * gates card clicks: drags and two-finger pinches turn it off, and AllowClicks turns it back on
 * 0.25 s after they end. The pinching flag, set in LateUpdate, suppresses most other handlers
 * while two touches are active.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class TableController : MonoBehaviour,
ICancelHandler,
IBeginDragHandler,
IEndDragHandler,

IInspectButtonHandler,
IEndTurnButtonHandler,
IPauseButtonHandler,
IMenuButtonHandler,

IQuickZoomHandler,
IPinchHandler {

	private const float zoomMultiplier = -1.5f;

	public static TableController Current {get;private set;}
	/// <summary>
	/// When true, allow card clicking and other aspects..
	/// </summary>
	public bool Clickable {get; private set;}

	//reference to camera and it's raycaster
	public TableCamera cam;
	public GameObject cardPrefab;

	//(base) - center of the first card
	public Vector2[][] portraitLayout = new Vector2[][] {
		new Vector2[] {new Vector2(-112f, 160f), new Vector2(-56f, 160f)},
		new Vector2[] {new Vector2(-112f, 80f), new Vector2(-56f, 80f), new Vector2( 0f, 80f), new Vector2( 56f, 80f), new Vector2( 112f, 80f)},
		new Vector2[] {new Vector2(-112f, 0f), new Vector2(-56f, 0f), new Vector2( 0f, 0f), new Vector2( 56f, 0f), new Vector2( 112f, 0f)},
		new Vector2[] {new Vector2(-112f, -80f), new Vector2(-56f, -80f), new Vector2( 0f, -80f), new Vector2( 56f, -80f), new Vector2( 112f, -80f)},
		new Vector2[] {new Vector2(-112f, -160f), new Vector2(-56f, -160f)}
	};
	public Vector2[][] landscapeLayout = new Vector2[][] {
		new Vector2[] {new Vector2(-112f, 160f), new Vector2(-56f, 160f)},
		new Vector2[] {new Vector2(-112f, 80f), new Vector2(-56f, 80f), new Vector2( 0f, 80f), new Vector2( 56f, 80f), new Vector2( 112f, 80f)},
		new Vector2[] {new Vector2(-112f, 0f), new Vector2(-56f, 0f), new Vector2( 0f, 0f), new Vector2( 56f, 0f), new Vector2( 112f, 0f)},
		new Vector2[] {new Vector2(-112f, -80f), new Vector2(-56f, -80f), new Vector2( 0f, -80f), new Vector2( 56f, -80f), new Vector2( 112f, -80f)},
		new Vector2[] {new Vector2(-112f, -160f), new Vector2(-56f, -160f)}
	};

	public float scrollSpeed;

	public float rotationJitter = 5f;
	/// <summary>
	/// Its row lengths (2, 5, 5, 5, 2) must match portraitLayout, because Start writes each view at
	/// the same indexes as its layout position.
	/// </summary>
	private TableCardView[][] tableViews = new TableCardView[][] {
		new TableCardView[2], new TableCardView[5], new TableCardView[5], new TableCardView[5], new TableCardView[2]
	};
	
	void Awake() {
		if (Current != null) {
			Destroy(gameObject);
		}
		else {
			Current = this;
		}
	}
	
	/// <summary>
	/// Enables the camera's 2D raycaster only after the scene reports loaded and a further half
	/// second has passed.
	/// </summary>
	IEnumerator EnableRaycaster() {
		while (!SceneManager.Current.Loaded) {
			yield return null;
		}

		//delay a little bit after scene load, just to allow any fades to clear
		yield return new WaitForSeconds(0.5f);

		cam.GetComponent<Physics2DRaycaster>().enabled = true;
	}
	void Start() {
		for (int i = 0; i < portraitLayout.Length; i++) {
			for (int j = 0; j < portraitLayout[i].Length; j++) {
				Vector2 pos = portraitLayout[i][j];
				Vector3 pos3D = new Vector3(pos.x, pos.y, -80f);
				
				GameObject newCardObject = (GameObject)Instantiate(cardPrefab, Vector3.zero, Quaternion.Euler(0f, 180f, 0f));
				// Parenting with worldPositionStays false makes the next line's position relative
				// to the table; each card sits at z -80, rotated 180 degrees about Y.
				newCardObject.transform.SetParent(transform, false);
				newCardObject.transform.localPosition = pos3D;
				
				TableCardView cardView = newCardObject.GetComponent<TableCardView>();
				tableViews[i][j] = cardView;
				// The row enum is offset by one from the array index, e.g. i=2, j=3 gives CardRow
				// 3, column 3, at (56, 0); GetTableView subtracts the one again.
				cardView.row = (CardRow)(i+1);
				cardView.column = j;
			}
		}

		Clickable = true;

		StartCoroutine(EnableRaycaster());
	}

	void OnDestroy() {
		if (Current == this) {
			Current = null;
		}
	}
	
	/// <summary>
	/// Returns a View from the logical position.
	/// </summary>
	/// <returns>The table view.</returns>
	/// <param name="row">Row.</param>
	/// <param name="column">Column.</param>
	public TableCardView GetTableView(CardRow row, int column) {
		// Out-of-range and voided slots both return null, so a neighbour lookup at an edge, such
		// as row 1 column 2 where the row has only two slots, finds no view.
		int r = (int)row-1;//-1 offset for array indexing
		int c = column;
		if (r < 0 || r >= tableViews.Length) {
			return null;
		}
		if (c < 0 || c >= tableViews[r].Length) {
			return null;
		}

		TableCardView tableView = tableViews[r][c];
		//extra check for if the view is voided
		if (tableView.Voided) {
			return null;
		}

		return tableView;
	}
	public TableCardView GetTableView(CardSlot slot) {
		return GetTableView(slot.row, slot.column);
	}

	/// <summary>
	/// Clears all selected views on the table (attachment options)
	/// </summary>
	public void ClearSelection() {
		// Every slot must already hold a view, as Start guarantees, because each element is
		// dereferenced.
		foreach (TableCardView[] tableViews in this.tableViews) {
			foreach (TableCardView tableView in tableViews) {
				tableView.ShowSelectedMarker(false);
			}
		}
	}
	
	/// <summary>
	/// Disables the card view and hides its object.
	/// </summary>
	/// <param name="slot">Slot.</param>
	public void VoidSlot(CardSlot slot) {
		int r = (int)slot.row-1;//-1 offset for array indexing
		int c = slot.column;
		// A voided view is then hidden from GetTableView lookups.
		tableViews[r][c].Voided = true;
	}



	public void HandleScroll(BaseEventData e) {
		if (!pinching) {
			PointerEventData data = (PointerEventData)e;
			// ZoomCamera subtracts its amount from the orthographic size, so a positive scroll
			// zooms in; the amount is scaled by frame time.
			cam.ZoomCamera(data.scrollDelta.y*scrollSpeed*Time.deltaTime);
		}
	}
	public void HandleDrag(BaseEventData e) {
		if (!pinching) {
			PointerEventData data = e as PointerEventData;
			// Converts the pixel delta to a fraction of the screen, e.g. a 96 px drag on a 1920 px
			// wide screen gives 0.05, which MoveCamera applies as a share of the viewport width.
			Vector2 delta = new Vector2(data.delta.x/Screen.width, data.delta.y/Screen.height);
			cam.MoveCamera(delta);
		}
	}
	public void HandleMove(BaseEventData e) {
		if (!pinching) {
			AxisEventData data = e as AxisEventData;
			switch (data.moveDir) {
				case MoveDirection.Left:
					DuelManager.Instance.GetLink(CardView.LinkDirection.Left);
					break;
				case MoveDirection.Right:
					DuelManager.Instance.GetLink(CardView.LinkDirection.Right);
					break;
				case MoveDirection.Up:
					DuelManager.Instance.GetLink(CardView.LinkDirection.Up);
					break;
				case MoveDirection.Down:
					DuelManager.Instance.GetLink(CardView.LinkDirection.Down);
					break;
			}
		}
	}

	public void HandleSubmit(BaseEventData e) {
			DuelManager.Instance.HandleSubmit();
	}


	public void OnCancel(BaseEventData eventData) {
		if (!pinching) {
			TurnOptionsHandler.Current.Show();
		}
	}

	public void OnInspectButton(BaseEventData eventData) {
		if (!pinching) {
			DuelManager.Instance.InspectCard();
		}
	}
	public void OnEndTurnButton(BaseEventData eventData) {
		if (!pinching) {
			DuelManager.Instance.HandleTurnButtonClick();
		}
	}
	public void OnPauseButton(BaseEventData eventData) {
		if (!pinching) {
			TurnOptionsHandler.Current.Show();
		}
	}
	public void OnMenuButton(BaseEventData eventData) {
		if (!pinching) {
			TurnOptionsHandler.Current.Show();
		}
	}

	public void OnQuickZoom(BaseEventData eventData) {

	}
	public void OnPinch(PointerEventData eventData) {
		if (!pinching) {
			// Unlike HandleScroll, this zoom is not scaled by frame time.
			cam.ZoomCamera(eventData.scrollDelta.y*scrollSpeed);
		}
	}

	public void OnBeginDrag(PointerEventData eventData) {
		Clickable = false;

		// Dropping any pending AllowClicks keeps clicks disabled when a new drag starts within
		// 0.25 s of the previous one ending.
		CancelInvoke();
	}
	public void OnEndDrag(PointerEventData eventData) {
		Invoke("AllowClicks", 0.25f);
	}


	private bool pinching;
	void LateUpdate() {
		//handle multitouch
		if (Input.touchCount == 2 && Duel.Current.CurrentState == "PlayerPlay") {
			pinching = true;
			Clickable = false;
			CancelInvoke();

			Touch t1 = Input.GetTouch(0);
			Touch t2 = Input.GetTouch(1);

			cam.HandlePinch(t1, t2);
		}
		else if (pinching) {
			// When the pinch ends, clicks return after 0.25 s, and ResetPinch makes the next pinch
			// record a fresh start distance and size.
			pinching = false;
			Invoke("AllowClicks", 0.25f);
			cam.ResetPinch();
		}
	}

	private void AllowClicks() {
		Clickable = true;
	}
}
