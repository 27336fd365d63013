/*
 * Button hook that opens the shared campaign options dialog.
 */
using UnityEngine;

public class CampaignOptionsButton : MonoBehaviour {
    public void HandleOptions() {
		CampaignOptions.Current.Show();
	}
}
