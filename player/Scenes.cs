using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The scene builders: each creates its scene's objects and scripts in code, with the fields the
/// scripts read set and their buttons wired. RegisterAll registers them with the host; the
/// registration order gives each scene its level index.
/// </summary>
public static partial class Scenes {
	public static void RegisterAll () {
		Host.RegisterScene("SceneStartup", SceneStartup);
		Host.RegisterScene("Seq_Comic00_Intro", () => BuildComic("SceneStory", new[] { MusicTrack.MenuLoop, MusicTrack.GameIntro },
			new[] { "It started on a Tuesday.", "By Friday the dead walked the streets." },
			new[] { "You hid. You waited. You listened to the radio.", "Then a voice: other survivors, across the city." },
			new[] { "Time to board up, load up and head out." }));
		Host.RegisterScene("SceneStory", SceneStory);
		Host.RegisterScene("SceneMap00", SceneMap00);
		RegisterDuel();
		RegisterTutorials();
		RegisterRewards();
		RegisterDeckBuilderAllies();
		RegisterOptions();
		RegisterCampaignEnd();
	}

	// Each group of scenes registers its builders in its own file.
	static partial void RegisterDuel ();
	static partial void RegisterTutorials ();
	static partial void RegisterRewards ();
	static partial void RegisterDeckBuilderAllies ();
	static partial void RegisterOptions ();
	static partial void RegisterCampaignEnd ();

	/// <summary>The boot scene: the persistent managers, the startup options and music.</summary>
	static void SceneStartup () {
		AddSceneManager(Build.Root("SceneManager"));

		// One event system for the whole run, kept across scenes.
		if (EventSystem.current == null) {
			GameObject events = Build.Root("EventSystem");
			events.AddComponent<EventSystem>();
			events.AddComponent<ShelterStandaloneInputModule>();
			events.AddComponent<ShelterTouchInputModule>();
			UnityEngine.Object.DontDestroyOnLoad(events);
		}

		SessionManager session = Build.Root("SessionManager").AddComponent<SessionManager>();
		Build.Set(session, "campaign", Resources.Load<Campaign>("Campaigns/Campaign_Main"));
		Build.Root("GamePlatform").AddComponent<GamePlatform>();
		Build.Root("RateAndReview").AddComponent<RateAndReview>();
		Build.Root("DuelManager").AddComponent<DuelManager>();

		CardFactory factory = Build.Root("CardFactory").AddComponent<CardFactory>();
		Array handles = Enum.GetValues(typeof(CardIconHandle));
		factory.iconArray = new PropertyIcon[handles.Length];
		foreach (CardIconHandle handle in handles) {
			factory.iconArray[(int)handle] = new PropertyIcon { icon = handle, priority = (int)handle, sprite = Build.Sprite("Icon" + handle) };
		}

		AudioManager audio = Build.Root("AudioManager").AddComponent<AudioManager>();
		audio.effects = Build.Placeholders<AudioClip>("Effect", Enum.GetValues(typeof(AudioManager.ClipHandle)).Length);
		int tracks = Enum.GetValues(typeof(MusicTrack)).Length;
		audio.musicTracks = Build.Placeholders<AudioClip>("Music", tracks);
		audio.musicTrackLengths = new float[tracks];
		for (int i = 0; i < tracks; i++) audio.musicTrackLengths[i] = 60;
		Build.FillArray(audio, "musicSources", 2);
		Build.FillArray(audio, "effectSources", 3);

		GameObject options = Build.Root("Options");
		StartupOptions startup = options.AddComponent<StartupOptions>();
		startup.audioButtonImage = Build.Button(options, "Sound", "Sound on/off", startup.HandleMuteOption).gameObject.AddComponent<Image>();
		startup.vibrateButtonImage = Build.Button(options, "Vibrate", "Vibrate on/off", startup.HandleVibrateOption).gameObject.AddComponent<Image>();
		Build.Fill(startup);

		StartupMusicPicker music = Build.Root("Music").AddComponent<StartupMusicPicker>();
		music.startup = MusicTrack.GameIntro;
		music.neutral = MusicTrack.MenuLoop;
		Build.Wake();
	}

	/// <summary>The scene's SceneManager on go; fields set by name (faders, dialogs...).</summary>
	public static SceneManager AddSceneManager (GameObject go, params (string field, object value)[] fields) {
		SceneManager manager = go.AddComponent<SceneManager>();
		foreach (var f in fields) Build.Set(manager, f.field, f.value);
		return manager;
	}
}
