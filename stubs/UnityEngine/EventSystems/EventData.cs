// Stand-in for Unity's event data types (engine stand-in): AbstractEventData, BaseEventData, PointerEventData,
// AxisEventData and MoveDirection.
namespace UnityEngine.EventSystems {
	public enum MoveDirection { Left, Up, Right, Down, None }

	public abstract class AbstractEventData {
		protected bool m_Used;
		public virtual bool used { get { return m_Used; } }
		public virtual void Use () { m_Used = true; }
		public virtual void Reset () { m_Used = false; }
	}

	public class BaseEventData : AbstractEventData {
		readonly EventSystem m_EventSystem;
		public BaseEventData (EventSystem eventSystem) { m_EventSystem = eventSystem; }
		public BaseInputModule currentInputModule { get { return m_EventSystem.currentInputModule; } }
		public GameObject selectedObject {
			get { return m_EventSystem.currentSelectedGameObject; }
			set { m_EventSystem.SetSelectedGameObject(value, this); }
		}
	}

	/// <summary>
	/// Fewer members than Unity's PointerEventData: no pointer id, raycast results, hovered list or
	/// enter target.
	/// </summary>
	public class PointerEventData : BaseEventData {
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public PointerEventData (EventSystem eventSystem) : base(eventSystem) { }
		public InputButton button { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 scrollDelta { get; set; }
		public Vector2 pressPosition { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public bool eligibleForClick { get; set; }
		public int clickCount { get; set; }
		public bool dragging { get; set; }
	}

	public class AxisEventData : BaseEventData {
		public AxisEventData (EventSystem eventSystem) : base(eventSystem) { moveDir = MoveDirection.None; }
		public Vector2 moveVector { get; set; }
		public MoveDirection moveDir { get; set; }
	}
}
