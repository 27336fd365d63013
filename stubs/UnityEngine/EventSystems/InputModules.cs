// Stand-in for Unity's input modules (engine stand-in): BaseInputModule, PointerInputModule, StandaloneInputModule.
// The standalone module sends the host's click as pointer down/up/click and the Submit/Cancel/Left/Right/Up/Down
// buttons as submit, cancel and move events to the selected object.
namespace UnityEngine.EventSystems {
	[RequireComponent(typeof(EventSystem))]
	public abstract class BaseInputModule : UIBehaviour {
		protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }

		public abstract void Process ();
		public virtual bool ShouldActivateModule () { return enabled && gameObject.activeInHierarchy; }
		public virtual bool IsModuleSupported () { return true; }
		public virtual void ActivateModule () { }
		public virtual void DeactivateModule () { }
		public virtual void UpdateModule () { }

		protected virtual BaseEventData GetBaseEventData () { return new BaseEventData(eventSystem); }
		protected virtual AxisEventData GetAxisEventData (float x, float y, float moveDeadZone) {
			AxisEventData data = new AxisEventData(eventSystem);
			data.moveVector = new Vector2(x, y);
			data.moveDir = DetermineMoveDirection(x, y, moveDeadZone);
			return data;
		}
		protected static MoveDirection DetermineMoveDirection (float x, float y, float deadZone = 0.6f) {
			if (x * x + y * y < deadZone * deadZone) return MoveDirection.None;
			if (System.Math.Abs(x) > System.Math.Abs(y)) return x > 0f ? MoveDirection.Right : MoveDirection.Left;
			return y > 0f ? MoveDirection.Up : MoveDirection.Down;
		}
	}

	public abstract class PointerInputModule : BaseInputModule {
		// Unity's deselect rule on a press: the selection is cleared unless the pressed object's select handler is selected.
		protected void DeselectIfSelectionChanged (GameObject currentOverGo, BaseEventData pointerEvent) {
			GameObject selectHandlerGO = ExecuteEvents.GetEventHandler<ISelectHandler>(currentOverGo);
			if (selectHandlerGO != eventSystem.currentSelectedGameObject) eventSystem.SetSelectedGameObject(null, pointerEvent);
		}
	}

	public class StandaloneInputModule : PointerInputModule {
		/// <summary>
		/// Unlike Unity's module, no update-selected event goes to the selection first, and move
		/// and submit are sent even when the event system's sendNavigationEvents is off; move still
		/// comes before submit, and the click comes last.
		/// </summary>
		public override void Process () {
			bool usedEvent = SendMoveEventToSelectedObject();
			if (!usedEvent) SendSubmitEventToSelectedObject();
			ProcessMouseEvent();
		}

		// The host's click (Input.ClickTarget): press then release on it. An object under a CanvasGroup that does
		// not block raycasts cannot be hit, as in Unity.
		protected virtual void ProcessMouseEvent () {
			GameObject target = Input.ClickTarget;
			if (target == null || !target.activeInHierarchy || !BlocksRaycasts(target)) return;
			PointerEventData pointerEvent = new PointerEventData(eventSystem);
			pointerEvent.button = PointerEventData.InputButton.Left;
			pointerEvent.eligibleForClick = true;
			pointerEvent.clickCount = 1;
			// Press and release both go out in this one frame, with no drag or drop events,
			// whereas Unity handles them on the frames the button goes down and up.
			ProcessPress(pointerEvent, target);
			ProcessRelease(pointerEvent, target);
		}

		protected void ProcessPress (PointerEventData pointerEvent, GameObject currentOverGo) {
			DeselectIfSelectionChanged(currentOverGo, pointerEvent);
			GameObject newPressed = ExecuteEvents.ExecuteHierarchy(currentOverGo, pointerEvent, ExecuteEvents.pointerDownHandler);
			if (newPressed == null) newPressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
			pointerEvent.pointerPress = newPressed;
			pointerEvent.rawPointerPress = currentOverGo;
		}

		protected void ProcessRelease (PointerEventData pointerEvent, GameObject currentOverGo) {
			ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerUpHandler);
			GameObject pointerUpHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(currentOverGo);
			if (pointerEvent.pointerPress != null && pointerEvent.pointerPress == pointerUpHandler && pointerEvent.eligibleForClick)
				ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerClickHandler);
			pointerEvent.eligibleForClick = false;
			pointerEvent.pointerPress = null;
			pointerEvent.rawPointerPress = null;
		}

		static bool BlocksRaycasts (GameObject go) {
			for (Transform t = go.transform; t != null; t = t.parent) {
				CanvasGroup g = t.gameObject.GetComponent<CanvasGroup>();
				if (g != null && g.enabled && !g.blocksRaycasts) return false;
			}
			return true;
		}

		// "Submit" and "Cancel" go to the selected object only.
		protected bool SendSubmitEventToSelectedObject () {
			GameObject selected = eventSystem.currentSelectedGameObject;
			if (selected == null) return false;
			BaseEventData data = GetBaseEventData();
			if (Input.GetButtonDown("Submit")) ExecuteEvents.Execute(selected, data, ExecuteEvents.submitHandler);
			if (Input.GetButtonDown("Cancel")) ExecuteEvents.Execute(selected, data, ExecuteEvents.cancelHandler);
			return data.used;
		}

		// "Left", "Right", "Up", "Down" go to the selected object as a move.
		protected bool SendMoveEventToSelectedObject () {
			GameObject selected = eventSystem.currentSelectedGameObject;
			if (selected == null) return false;
			// Unity reads the Horizontal and Vertical axes with a repeat delay; here each of the
			// four buttons counts once, on the frame it goes down, and never repeats.
			float x = (Input.GetButtonDown("Right") ? 1f : 0f) - (Input.GetButtonDown("Left") ? 1f : 0f);
			float y = (Input.GetButtonDown("Up") ? 1f : 0f) - (Input.GetButtonDown("Down") ? 1f : 0f);
			AxisEventData axisEventData = GetAxisEventData(x, y, 0.6f);
			if (axisEventData.moveDir == MoveDirection.None) return false;
			ExecuteEvents.Execute(selected, axisEventData, ExecuteEvents.moveHandler);
			return axisEventData.used;
		}
	}
}
