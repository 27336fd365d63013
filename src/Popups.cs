using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Shows a location's messages one after another in a caption. The popup takes the selection;
/// a click, Submit or Cancel moves to the next message, and after the last one it hides and
/// gives the selection back. Blocking until then.
/// </summary>
public class Popups : MonoBehaviour, ISubmitHandler, ICancelHandler, IPointerClickHandler {
	[SerializeField] Text caption;

	string[] popups;
	int index;
	GameObject selection;

	public static Popups Current { get; private set; }

	public bool Blocking { get; private set; }

	void Awake () {
		Current = this;
		gameObject.SetActive (false);
	}

	void OnDestroy () {
		if (Current == this) {
			Current = null;
		}
	}

	public void Show (string[] popups) {
		this.popups = popups;
		index = 0;
		Blocking = true;
		caption.text = popups[0];
		gameObject.SetActive (true);

		selection = EventSystem.current.currentSelectedGameObject;
		EventSystem.current.SetSelectedGameObject (gameObject);
	}

	public void HandleContinue () {
		if (!Blocking) {
			return;
		}
		index++;
		if (index < popups.Length) {
			caption.text = popups[index];
		}
		else {
			Hide ();
		}
	}

	public void Hide () {
		gameObject.SetActive (false);
		if (Blocking) {
			Blocking = false;
			EventSystem.current.SetSelectedGameObject (selection);
		}
	}

	public void OnSubmit (BaseEventData eventData) {
		HandleContinue ();
	}

	public void OnCancel (BaseEventData eventData) {
		HandleContinue ();
	}

	public void OnPointerClick (PointerEventData eventData) {
		HandleContinue ();
	}
}
