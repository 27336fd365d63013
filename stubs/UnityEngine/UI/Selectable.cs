// Stand-in for Unity's UI Selectable and Navigation (engine stand-in): interactable state, selection, and moving the
// selection along the navigation links.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[Serializable]
	public struct Navigation {
		[SerializeField] private Selectable m_SelectOnUp;
		[SerializeField] private Selectable m_SelectOnDown;
		[SerializeField] private Selectable m_SelectOnLeft;
		[SerializeField] private Selectable m_SelectOnRight;
		public Selectable selectOnUp { get { return m_SelectOnUp; } set { m_SelectOnUp = value; } }
		public Selectable selectOnDown { get { return m_SelectOnDown; } set { m_SelectOnDown = value; } }
		public Selectable selectOnLeft { get { return m_SelectOnLeft; } set { m_SelectOnLeft = value; } }
		public Selectable selectOnRight { get { return m_SelectOnRight; } set { m_SelectOnRight = value; } }
	}

	public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, ISelectHandler, IDeselectHandler {
		[SerializeField]
		private Navigation m_Navigation;
		[SerializeField]
		private bool m_Interactable = true;

		public Navigation navigation { get { return m_Navigation; } set { m_Navigation = value; } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		// As Unity: not interactable when an enabled CanvasGroup on it or a parent is not interactable.
		public virtual bool IsInteractable () {
			if (!m_Interactable) return false;
			// Walks every ancestor, even past a CanvasGroup with ignoreParentGroups set, where
			// Unity stops.
			for (Transform t = transform; t != null; t = t.parent) {
				CanvasGroup g = t.gameObject.GetComponent<CanvasGroup>();
				if (g != null && g.enabled && !g.interactable) return false;
			}
			return true;
		}

		public virtual void Select () {
			if (EventSystem.current == null || EventSystem.current.alreadySelecting) return;
			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		/// <summary>
		/// Navigation has no mode here, so only the explicit links are returned. Unity's automatic
		/// mode would search by position.
		/// </summary>
		public virtual Selectable FindSelectableOnLeft () { return m_Navigation.selectOnLeft; }
		public virtual Selectable FindSelectableOnRight () { return m_Navigation.selectOnRight; }
		public virtual Selectable FindSelectableOnUp () { return m_Navigation.selectOnUp; }
		public virtual Selectable FindSelectableOnDown () { return m_Navigation.selectOnDown; }

		public virtual void OnMove (AxisEventData eventData) {
			switch (eventData.moveDir) {
				case MoveDirection.Right: Navigate(eventData, FindSelectableOnRight()); break;
				case MoveDirection.Up: Navigate(eventData, FindSelectableOnUp()); break;
				case MoveDirection.Left: Navigate(eventData, FindSelectableOnLeft()); break;
				case MoveDirection.Down: Navigate(eventData, FindSelectableOnDown()); break;
			}
		}

		void Navigate (AxisEventData eventData, Selectable sel) {
			if (sel != null && sel.IsActive()) eventData.selectedObject = sel.gameObject;
		}

		public virtual void OnPointerDown (PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (IsInteractable() && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
		}

		public virtual void OnSelect (BaseEventData eventData) { }
		public virtual void OnDeselect (BaseEventData eventData) { }
	}
}
