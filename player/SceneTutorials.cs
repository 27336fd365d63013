using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	static partial void RegisterTutorials () {
		Host.RegisterScene("SceneTutorialBasic", SceneTutorialBasic);
		Host.RegisterScene("SceneTutorialArmour", SceneTutorialArmour);
		Host.RegisterScene("SceneTutorialLeap", SceneTutorialLeap);
		Host.RegisterScene("SceneTutorialStack", SceneTutorialStack);
		Host.RegisterScene("Seq_Comic00_End", () => BuildComic("SceneAllyReward", new[] { MusicTrack.MenuLoop, MusicTrack.GameOutro },
			new[] { "The neighbourhood is quiet at last.", "You are not the only one who made it." },
			new[] { "Two survivors step out of the smoke: a fire fighter and a police officer.", "They want to come with you." }));
		Host.RegisterScene("SceneAllyReward", SceneAllyReward);
		Host.RegisterScene("Seq_Comic01_Intro", () => BuildComic("SceneStory", new[] { MusicTrack.MenuLoop, MusicTrack.GameIntro },
			new[] { "Together you head for the city centre.", "The radio voice came from somewhere beyond it." },
			new[] { "Build your deck, pick an ally, and move out." }));
	}

	/// <summary>
	/// The ally reward scene (the end comics' completion scene): AllyInfo names each ally of the
	/// AllyRewardInfo in turn; the controls preview the ally (popup) or its deck (scroll), and OK
	/// (or Cancel/Menu through AllyInputHandler) moves to the next ally, then the next scene. The
	/// SceneManager's "controls" state shows the controls, "blank" hides them during a preview.
	/// </summary>
	static void SceneAllyReward () {
		GameObject managerObject = Build.Root("SceneManager");
		SceneManager manager = AddSceneManager(managerObject);

		GameObject root = Build.Root("Ally");
		AllyInfo info = root.AddComponent<AllyInfo>();
		GameObject controls = Build.Child(root, "Controls");
		Build.Text(controls, "Title", "A new ally joins you:");
		Build.Set(info, "allyText", Build.Text(controls, "Name", ""));
		Build.Set(info, "allyButton", Build.Button(controls, "Ally", "See the ally", info.PreviewAlly));
		Build.Button(controls, "Deck", "See the ally's deck", info.PreviewDeck);
		Button ok = Build.Button(controls, "OK", "OK", info.HandleOK);
		Build.Set(ok.gameObject.AddComponent<AllyInputHandler>(), "m_AllyInfo", info);
		Build.Set(info, "selection", ok.gameObject);

		Build.Set(manager, "uiGroups", new[] { new SceneManager.UIGroup { states = new[] { "controls" }, objects = new[] { controls } } });
		Build.Set(manager, "initialUIState", "controls");

		BuildPopup();
		BuildScroll().AddListener(info.HideDeck);
		Build.Wake();
	}
}
