using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The trial reminder: PurchaseReminder (selected, so Cancel and Menu reach it) with the free
	/// duel counter, the duel-limit and campaign captions, and the Purchase and Cancel buttons.
	/// </summary>
	static void ScenePurchase () {
		AddSceneManager(Build.Root("SceneManager"));
		GameObject go = Build.Root("Purchase");
		PurchaseReminder reminder = go.AddComponent<PurchaseReminder>();
		Build.Text(go, "Title", "Trial version");
		GameObject limit = Build.Text(go, "Limit", "Free duels played (the trial allows 10):").gameObject;
		Build.Set(reminder, "m_Counter", Build.Text(go, "Counter", ""));
		Build.Set(reminder, "m_CaptionLimit", limit);
		Build.Set(reminder, "m_CaptionCampaign", Build.Text(go, "Campaign", "Buy the full game to carry on with the campaign.").gameObject);
		Build.Button(go, "Purchase", "Buy the full game", reminder.Purchase);
		Build.Button(go, "Cancel", "Not now", reminder.Cancel);
		Build.Root("Music").AddComponent<MiscMusicPicker>().track = MusicTrack.MenuLoop;
		Build.Wake();
	}
}
