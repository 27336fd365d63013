/*
 * Catches input on the card-draw display's blocking layer. Click, submit, cancel and the menu
 * button all close the display through the current DrawController. The pause button instead opens
 * turn options, or settings when no turn-options handler exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DrawBlocker : MonoBehaviour, ISubmitHandler, ICancelHandler, IPointerClickHandler, IPauseButtonHandler, IMenuButtonHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		DrawController.Current.Hide();
	}

	public void OnSubmit(BaseEventData eventData)
	{
		DrawController.Current.Hide();
	}

	public void OnCancel(BaseEventData eventData)
	{
		DrawController.Current.Hide();
	}

	public void OnMenuButton(BaseEventData eventData)
	{
		DrawController.Current.Hide();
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
