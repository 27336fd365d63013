/*
 * Routes input on the popup's blocking layer to the current PopupController. Click and submit
 * confirm the popup, while cancel and the menu button dismiss it. The pause button opens turn
 * options, falling back to settings when no turn-options handler exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PopupBlocker : MonoBehaviour, ISubmitHandler, ICancelHandler, IPointerClickHandler, IPauseButtonHandler, IMenuButtonHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		PopupController.Current.OnSubmit();
	}

	public void OnSubmit(BaseEventData eventData)
	{
		PopupController.Current.OnSubmit();
	}

	public void OnCancel(BaseEventData eventData)
	{
		PopupController.Current.OnCancel();
	}

	public void OnMenuButton(BaseEventData eventData)
	{
		PopupController.Current.OnCancel();
	}

	public void OnPauseButton(BaseEventData eventData)
	{
		if (TurnOptionsHandler.Current != null)
		{
			TurnOptionsHandler.Current.Show();
		}
		else if (SettingsHandler.Current != null)
		{
			SettingsHandler.Current.Show();
		}
	}
}
