using UnityEngine;

public static partial class Scenes {
	static partial void RegisterOptions () {
		Host.RegisterScene("SceneExit", SceneExit);
	}

	/// <summary>Where Exit leads: the outro music and a line saying the game has ended.</summary>
	static void SceneExit () {
		GameObject root = Build.Root("Exit");
		root.AddComponent<ExitMusicPicker>().track = MusicTrack.GameOutro;
		Build.Text(root, "Message", "The game has ended. Thanks for playing.");
		Build.Wake();
	}
}
