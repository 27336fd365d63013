/*
 * Prompts a store purchase, either after a duel or from the campaign. Start reads and destroys the
 * persistent PurchaseReminderInfo, or uses defaults when none exists. It then decides whether
 * cancelling may still continue to the success scene. A purchase leads to the success scene when
 * it succeeds and to the fail scene otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PurchaseReminder : MonoBehaviour, ICancelHandler, IMenuButtonHandler {
	const int DUEL_LIMIT = 10;
	const string PREFS_KEY = "trial_duel_count";

	[SerializeField] Text m_Counter;
	[SerializeField] GameObject m_CaptionLimit;
	[SerializeField] GameObject m_CaptionCampaign;

	string m_SuccessLevel;
	string m_FailLevel;
	bool m_ShowDuelCounter;
	bool m_Locked;
	int m_DuelCount;



	void Start () {
		if (PurchaseReminderInfo.current != null) {
			m_SuccessLevel = PurchaseReminderInfo.current.successLevel;
			m_FailLevel = PurchaseReminderInfo.current.failLevel;
			m_ShowDuelCounter = (PurchaseReminderInfo.current.source == PurchaseReminderInfo.ReminderType.Duel);

			Destroy (PurchaseReminderInfo.current.gameObject);
		}
		else {
			m_SuccessLevel = "SceneStory";
			m_FailLevel = "SceneExit";
			m_ShowDuelCounter = true;
		}

		if (m_ShowDuelCounter) {
			m_DuelCount = PlayerPrefs.GetInt (PREFS_KEY, 0);
			// The trial count persists in PlayerPrefs: at 9 the counter reads 9/10 and cancelling
			// is still allowed, which saves 10. From then on, cancelling always goes to the fail
			// scene.
			m_Locked = (m_DuelCount >= DUEL_LIMIT);

			m_Counter.text = m_DuelCount.ToString() + "/" + DUEL_LIMIT;
			m_Counter.gameObject.SetActive (true);
			m_CaptionLimit.SetActive (true);
			m_CaptionCampaign.SetActive (false);
		}
		else {
			// Campaign reminders never let cancelling continue to the success scene.
			m_Locked = true;

			m_Counter.gameObject.SetActive (false);
			m_CaptionLimit.SetActive (false);
			m_CaptionCampaign.SetActive (true);
		}

		EventSystem.current.SetSelectedGameObject (gameObject);
	}

	public void Purchase () {
		GamePlatform.Instance.ShowStorePurchase (OnPurchase);
	}

	public void Cancel () {
		if (m_Locked) {
			Application.LoadLevel (m_FailLevel);
		}
		else {
			if (m_ShowDuelCounter) {
				++m_DuelCount;
				PlayerPrefs.SetInt (PREFS_KEY, m_DuelCount);
				PlayerPrefs.Save();
			}
			Application.LoadLevel (m_SuccessLevel);
		}
	}

	void OnPurchase (bool success) {
		if (success) {
			Application.LoadLevel (m_SuccessLevel);
		}
		else {
			Application.LoadLevel (m_FailLevel);
		}
	}

	public void OnCancel (BaseEventData eventData) {
		Cancel ();
	}

	public void OnMenuButton (BaseEventData eventData) {
		Cancel ();
	}
}
