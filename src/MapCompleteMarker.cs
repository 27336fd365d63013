/*
 * A marker that Map activates once enough key locations are won. Submitting it completes the
 * current map or tutorial map, and cancel, menu or pause open the campaign options.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapCompleteMarker : MonoBehaviour, ISubmitHandler, ICancelHandler, IPauseButtonHandler, IMenuButtonHandler
{
	public void Show()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Does the same as the event-data overload but takes no event argument.
	/// </summary>
	public void OnSubmit()
	{
		Map.Current.Complete();
	}

	public void OnSubmitTutorial()
	{
		TutorialMap.Current.Complete();
	}

	public void OnSubmit(BaseEventData eventData)
	{
		Map.Current.Complete();
	}

	public void OnSubmitTutorial(BaseEventData eventData)
	{
		TutorialMap.Current.Complete();
	}

	public void OnCancel(UnityEngine.EventSystems.BaseEventData eventData)
	{
		CampaignOptions.Current.Show();
	}

	public void OnMenuButton(UnityEngine.EventSystems.BaseEventData eventData)
	{
		CampaignOptions.Current.Show();
	}

	public void OnPauseButton(UnityEngine.EventSystems.BaseEventData eventData)
	{
		CampaignOptions.Current.Show();
	}
}
