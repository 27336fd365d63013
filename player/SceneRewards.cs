using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	static partial void RegisterRewards () {
		Host.RegisterScene("SceneRewards", SceneRewards);
	}

	/// <summary>
	/// Rewards after a won duel: one button per reward list (its title and illustration; a click
	/// draws a card from it), the picks counter, the card popup, the rewarded-video prompt, the
	/// music and the SceneManager. RewardSelection reads the lists from the persistent DuelInfo.
	/// </summary>
	static void SceneRewards () {
		AddSceneManager(Build.Root("SceneManager"));

		GameObject go = Build.Root("Rewards");
		RewardSelection rewards = go.AddComponent<RewardSelection>();
		Build.Text(go, "Title", "Victory! Choose your rewards");
		Button[] buttons = new Button[3];
		Text[] titles = new Text[3];
		Image[] images = new Image[3];
		for (int i = 0; i < 3; i++) {
			int index = i;
			buttons[i] = Build.Button(go, "Reward" + (i + 1), "", () => rewards.HandleRewardSelection(index));
			titles[i] = buttons[i].GetComponent<Text>();
			images[i] = buttons[i].gameObject.AddComponent<Image>();
		}
		Build.Set(rewards, "buttons", buttons);
		Build.Set(rewards, "rewardTitles", titles);
		Build.Set(rewards, "rewardImages", images);
		Build.Set(rewards, "rewardIllustrations", new[] {
			Build.Sprite("Barricade"), Build.Sprite("General"), Build.Sprite("GunMods"), Build.Sprite("Guns"), Build.Sprite("Melee") });
		Build.Set(rewards, "rewardCounter", Build.Text(go, "Picks", ""));
		Build.Set(rewards, "selection", buttons[0].gameObject);

		BuildPopup();

		GameObject adObject = Build.Root("AdPrompt");
		AdPromptReward ad = adObject.AddComponent<AdPromptReward>();
		GameObject prompt = Build.Child(adObject, "Prompt");
		Build.Text(prompt, "Question", "Watch a video for one more reward?");
		Build.Set(ad, "initialSelection", Build.Button(prompt, "Watch", "Watch video", ad.HandleAccept).gameObject);
		Build.Button(prompt, "Decline", "No thanks", ad.HandleDecline);
		Build.Set(ad, "prompt", prompt);

		RewardsMusicPicker music = Build.Root("Music").AddComponent<RewardsMusicPicker>();
		music.victory = MusicTrack.ResultVictory;
		music.defeat = MusicTrack.ResultDefeat;
		music.neutral = MusicTrack.MenuLoop;
		Build.Wake();
	}
}
