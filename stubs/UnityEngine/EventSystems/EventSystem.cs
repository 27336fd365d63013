// Stand-in for Unity's UnityEngine.EventSystems.EventSystem (engine stand-in): holds the selection and, each frame,
// lets the first active input module on its GameObject process input.
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
	public class EventSystem : UIBehaviour {
		GameObject m_CurrentSelected;
		BaseInputModule m_CurrentInputModule;
		bool m_SelectionGuard;

		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
		public BaseInputModule currentInputModule { get { return m_CurrentInputModule; } }
		public bool alreadySelecting { get { return m_SelectionGuard; } }

		public void SetSelectedGameObject (GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
		public void SetSelectedGameObject (GameObject selected, BaseEventData pointer) {
			if (m_SelectionGuard) {
				Debug.Log("Attempting to select " + selected + " while already selecting an object.");
				return;
			}
			m_SelectionGuard = true;
			try {
				if (selected == m_CurrentSelected) return;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
				m_CurrentSelected = selected;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			} finally {
				m_SelectionGuard = false;
			}
		}

		protected override void OnEnable () { base.OnEnable(); current = this; }
		protected override void OnDisable () {
			if (m_CurrentInputModule != null) { m_CurrentInputModule.DeactivateModule(); m_CurrentInputModule = null; }
			if (current == this) current = null;
			base.OnDisable();
		}

		protected virtual void Update () {
			if (current != this) return;
			List<BaseInputModule> modules = new List<BaseInputModule>();
			foreach (BaseInputModule m in GetComponents<BaseInputModule>()) if (m.enabled) modules.Add(m);
			foreach (BaseInputModule m in modules) m.UpdateModule();
			BaseInputModule chosen = null;
			foreach (BaseInputModule m in modules) {
				if (m.IsModuleSupported() && m.ShouldActivateModule()) { chosen = m; break; }
			}
			// If no module asks to activate, this stub processes none; Unity keeps processing the
			// current one, or activates the first supported module.
			if (chosen == null) return;
			if (chosen != m_CurrentInputModule) {
				if (m_CurrentInputModule != null) m_CurrentInputModule.DeactivateModule();
				m_CurrentInputModule = chosen;
				chosen.ActivateModule();
			}
			// Runs even in the frame the module changed; Unity skips Process in that frame.
			chosen.Process();
		}
	}
}
