/*
 * Extends the UI Button so that cancel and menu-button events reaching it are forwarded to
 * inspector-assigned events, each carrying the original event data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CancelableButton : Button, ICancelHandler, IMenuButtonHandler
{
	[SerializeField]
	private UnityEvent<BaseEventData> onCancel;
	[SerializeField]
	private UnityEvent<BaseEventData> onMenuButton;

	public void OnCancel(BaseEventData eventData)
	{
		if (onCancel != null)
		{
			onCancel.Invoke(eventData);
		}
	}

	public void OnMenuButton(BaseEventData eventData)
	{
		if (onMenuButton != null)
		{
			onMenuButton.Invoke(eventData);
		}
	}
}
