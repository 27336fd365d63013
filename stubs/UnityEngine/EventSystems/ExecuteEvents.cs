// Stand-in for Unity's ExecuteEvents and the event handler interfaces (engine stand-in): sends an event to the
// enabled handlers on an object, or on the first object up its parent chain that handles it.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
	/// <summary>
	/// This stub has fewer handler interfaces than Unity: none for pointer enter or exit, drop,
	/// scroll, update-selected or initialize-potential-drag, and no delegates for them.
	/// </summary>
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick (PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag (PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect (BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect (BaseEventData eventData); }
	public interface IMoveHandler : IEventSystemHandler { void OnMove (AxisEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit (BaseEventData eventData); }
	public interface ICancelHandler : IEventSystemHandler { void OnCancel (BaseEventData eventData); }

	public static class ExecuteEvents {
		public delegate void EventFunction<T1> (T1 handler, BaseEventData eventData);

		public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp((PointerEventData)d);
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);
		public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag((PointerEventData)d);
		public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag((PointerEventData)d);
		public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag((PointerEventData)d);
		public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
		public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);
		public static EventFunction<IMoveHandler> moveHandler { get; } = (h, d) => h.OnMove((AxisEventData)d);
		public static EventFunction<ISubmitHandler> submitHandler { get; } = (h, d) => h.OnSubmit(d);
		public static EventFunction<ICancelHandler> cancelHandler { get; } = (h, d) => h.OnCancel(d);

		// The components of go that take T: an active object's enabled behaviours (or other components) implementing T.
		static List<T> Handlers<T> (GameObject go) where T : IEventSystemHandler {
			List<T> list = new List<T>();
			if (go == null || !go.activeInHierarchy) return list;
			foreach (Component c in go.GetComponents<Component>()) {
				if (!(c is T)) continue;
				Behaviour b = c as Behaviour;
				if (b != null && !b.enabled) continue;
				list.Add((T)(object)c);
			}
			return list;
		}

		public static bool Execute<T> (GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
			List<T> handlers = Handlers<T>(target);
			foreach (T h in handlers) {
				try {
					functor(h, eventData);
				} catch (Exception e) {
					Console.Error.WriteLine(e);
					// Besides logging, this stub stores the exception in Host.LastError; Unity
					// only logs it, and both go on with the next handler.
					Host.LastError = e;
				}
			}
			return handlers.Count > 0;
		}

		public static GameObject ExecuteHierarchy<T> (GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler {
			for (Transform t = root == null ? null : root.transform; t != null; t = t.parent) {
				if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
			}
			return null;
		}

		public static bool CanHandleEvent<T> (GameObject go) where T : IEventSystemHandler { return Handlers<T>(go).Count > 0; }

		public static GameObject GetEventHandler<T> (GameObject root) where T : IEventSystemHandler {
			for (Transform t = root == null ? null : root.transform; t != null; t = t.parent) {
				if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
			}
			return null;
		}
	}
}
