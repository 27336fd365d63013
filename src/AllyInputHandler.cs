/*
 * Routes both the cancel and the menu button events to AllyInfo.HandleOK, so either one advances
 * to the next ally.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AllyInputHandler : MonoBehaviour, ICancelHandler, IMenuButtonHandler {

	[SerializeField] AllyInfo m_AllyInfo;

	public void OnCancel (BaseEventData eventData) {
		m_AllyInfo.HandleOK();
	}

	public void OnMenuButton (BaseEventData eventData) {
		m_AllyInfo.HandleOK();
	}
}
