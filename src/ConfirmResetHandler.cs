/*
 * A modal confirmation panel for resetting the campaign. Show remembers the selected object, the
 * scene's UI state and the time scale, then pauses time and selects the initial button. Every exit
 * path (cancel, pause, menu or the clear action) goes through Hide, which restores those values.
 * Clearing also starts a new campaign session, saves it, destroys the running duel and purchase
 * reminder objects, and loads the intro scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ConfirmResetHandler : MonoBehaviour, ICancelHandler, IPauseButtonHandler, IMenuButtonHandler {
	public static ConfirmResetHandler Current {get; private set;}

	private string state;
	private float timeScale;
	private GameObject selection;
	[SerializeField]private GameObject initialSelection;
	
	/// <summary>
	/// Current is only set here, so this must be called before anything uses Current; a second
	/// instance destroys itself, and the kept one starts hidden until Show.
	/// </summary>
	public void Initialise() {
		if (Current != null && Current != this) {
			Destroy(gameObject);
			return;
		}
		else {
			Current = this;
			gameObject.SetActive(false);
		}
	}
	
	void OnDestroy() {
		if (Current == this) {
			Current = null;
		}
	}
	
	public void Show() {
		gameObject.SetActive(true);
		
		selection = EventSystem.current.currentSelectedGameObject;
		EventSystem.current.SetSelectedGameObject(initialSelection);
		
		if (SceneManager.Current != null) {
			state = SceneManager.Current.CurrentUIState;
			SceneManager.Current.SetUIState("none");
		}
		
		timeScale = Time.timeScale;
		Time.timeScale = 0f;
	}
	void Hide() {
		gameObject.SetActive(false);
		
		// State is only captured when a SceneManager existed during Show, so a null state means
		// there is nothing to restore.
		if (state != null && SceneManager.Current != null) {
			SceneManager.Current.SetUIState(state);
		}
		
		Time.timeScale = timeScale;
		
		EventSystem.current.SetSelectedGameObject(selection);
	}
	
	public void HandleClear() {
		// Hide runs first, so time scale, UI state and selection are restored before the session
		// reset and the scene load.
		Hide();
		
		//clear session save
		SessionManager.Instance.SetUpNewCampaignSession(true);
		SessionManager.Instance.Save();
		
		//quit current game out
		if (DuelInfo.Current != null) {
			Destroy(DuelInfo.Current.gameObject);
		}
		if (PurchaseReminderInfo.current != null) {
			Destroy(PurchaseReminderInfo.current.gameObject);
		}
		
		Application.LoadLevel("Seq_Comic00_Intro");
	}
	public void HandleCancel() {
		Hide();
	}
	
	//events
	public void OnCancel(BaseEventData data) {
		Hide();
	}
	public void OnMenuButton(BaseEventData eventData) {
		Hide();
	}
	public void OnPauseButton(BaseEventData eventData) {
		Hide();
	}
}
