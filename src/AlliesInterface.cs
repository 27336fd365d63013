/*
 * Sends cancel, pause-button and menu-button events received by this object to one action, which
 * is showing the current campaign options screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AlliesInterface : MonoBehaviour, ICancelHandler, IPauseButtonHandler, IMenuButtonHandler
{
    public void OnCancel(BaseEventData eventData)
    {
        CampaignOptions.Current.Show();
    }

    public void OnMenuButton(BaseEventData eventData)
    {
        CampaignOptions.Current.Show();
    }

    public void OnPauseButton(BaseEventData eventData)
    {
        CampaignOptions.Current.Show();
    }
}
