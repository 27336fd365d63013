using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public static partial class Scenes {
	/// <summary>
	/// A comic sequence ending in completionScene: one panel per caption list, one time segment
	/// per caption (the caption fades in as its segment starts; a panel's last segment waits for a
	/// tap, or 4 s), two cameras, the comic and controls areas with the play/pause, fast-forward,
	/// auto and skip buttons, a ScreenManager, the music picker, and the SceneManager's two faders
	/// (shown while a segment waits for a tap).
	/// </summary>
	public static ComicManager BuildComic (string completionScene, MusicTrack[] tracks, params string[][] panels) {
		GameObject managerObject = Build.Root("SceneManager");
		AddSceneManager(managerObject, ("faders", new[] {
			Build.Fader(managerObject, "TapPrompt", "(tap the comic to go on)"), Build.Fader(managerObject, "Shade", null) }));

		GameObject root = Build.Root("Comic");
		ComicManager comic = root.AddComponent<ComicManager>();
		comic.completionScene = completionScene;
		comic.panelWidth = 400;
		comic.panelHeight = 300;
		comic.panelPadding = 10;
		comic.switchDuration = 1;
		comic.switchInterpolation = AnimationCurve.Linear(0, 0, 1, 1);
		comic.screenManager = Build.Add<ScreenManager>(root, "ScreenManager").gameObject;

		comic.cameras = new ComicCamera[2];
		for (int i = 0; i < comic.cameras.Length; i++) {
			comic.cameras[i] = Build.Add<ComicCamera>(root, "Camera" + i);
			ComicPanelFader fader = Build.Add<ComicPanelFader>(comic.cameras[i].gameObject, "Fader");
			fader.gameObject.AddComponent<MeshRenderer>();
			fader.cameraObject = comic.cameras[i].gameObject;
		}

		comic.panels = new ComicPanel[panels.Length];
		for (int p = 0; p < panels.Length; p++) {
			ComicPanel panel = comic.panels[p] = Build.Add<ComicPanel>(root, "Panel" + (p + 1));
			panel.width = comic.panelWidth;
			panel.height = comic.panelHeight;
			panel.segments = new ComicTimeSegment[panels[p].Length];
			for (int s = 0; s < panels[p].Length; s++) {
				ComicElementVisibility caption = Build.Text(panel.gameObject, "Caption" + (s + 1), panels[p][s]).gameObject.AddComponent<ComicElementVisibility>();
				panel.segments[s] = new ComicTimeSegment {
					duration = 2, blocking = s == panels[p].Length - 1, timeout = 4,
					visibilities = new[] { new ComicTimeSegment.ComicVisibilityKeyframe { time = 0, subject = caption, visibility = 1, duration = 0.5f } },
				};
			}
		}

		// Both areas are selectable, so a click selects them and Cancel toggles between them.
		GameObject area = comic.comicAreaObject = Build.Child(root, "ComicArea");
		area.AddComponent<Selectable>();
		Build.Trigger(area, EventTriggerType.Submit, comic.HandleComicAreaTap);
		Build.Trigger(area, EventTriggerType.PointerClick, comic.HandleComicAreaTap);
		Build.Trigger(area, EventTriggerType.PointerEnter, comic.HandleComicAreaEnter);
		Build.Trigger(area, EventTriggerType.Select, e => comic.SelectComicArea());
		Build.Trigger(area, EventTriggerType.Cancel, comic.OnCancel);

		GameObject controls = comic.controlsAreaObject = Build.Child(root, "Controls");
		comic.controlsArea = controls.AddComponent<Image>();
		controls.AddComponent<Selectable>();
		Build.Trigger(controls, EventTriggerType.PointerClick, comic.HandleControlsAreaTap);
		Build.Trigger(controls, EventTriggerType.PointerEnter, comic.HandleControlsAreaEnter);
		Build.Trigger(controls, EventTriggerType.Select, e => comic.SelectControlArea());
		Build.Trigger(controls, EventTriggerType.Cancel, comic.OnCancel);

		string[] names = { "PlayPause", "FastForward", "Auto", "Skip" };
		string[] labels = { "Play/Pause", "Fast forward", "Auto", "Skip" };
		UnityAction[] actions = { comic.PlayPause, comic.FastForward, comic.AutoInput, comic.Skip };
		comic.buttons = new Button[names.Length];
		comic.buttonImages = new Image[names.Length];
		for (int i = 0; i < names.Length; i++) {
			comic.buttons[i] = Build.Button(controls, names[i], labels[i], actions[i]);
			comic.buttonImages[i] = comic.buttons[i].gameObject.AddComponent<Image>();
		}
		comic.buttonSprites = Build.Placeholders<Sprite>("Button", names.Length);
		comic.buttonAlternateSprites = Build.Placeholders<Sprite>("ButtonAlternate", names.Length);

		Build.Root("Music").AddComponent<ComicMusicPicker>().tracks = tracks;
		Build.Wake();
		return comic;
	}
}
