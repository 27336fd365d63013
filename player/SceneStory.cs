/*
 * Builds the campaign shell scene, plus dialog and card-viewer builders that other scenes use too.
 * SceneStory makes the SceneManager root first and keeps the manager, then adds the
 * StorySceneManager, the tab bar with Map, Decks and Allies buttons and an Options button, a
 * second options button, and the three dialogs stored in the manager's fields. It then adds the
 * popup and scroll viewers and the music picker, and ends with Build.Wake. Each dialog builder
 * makes its own root object, adds its handler component, wires buttons to that handler and returns
 * it. BuildPopup is also called by the rewards scene.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// The campaign shell: StorySceneManager (loads the map, and on later maps the deck builder and
	/// allies, additively), the tab bar, the options button and dialogs, the popup and scroll card
	/// viewers and the music. The SceneManager initialises the dialogs; the additive scenes add
	/// their roots to its SceneRoots.
	/// </summary>
	static void SceneStory () {
		GameObject managerObject = Build.Root("SceneManager");
		// The manager is kept so the dialogs built below can be stored in its fields.
		SceneManager manager = AddSceneManager(managerObject);
		Build.Root("Story").AddComponent<StorySceneManager>();

		GameObject shell = Build.Root("Shell");
		CampaignInterface tabs = Build.Add<CampaignInterface>(shell, "Tabs");
		string[] tabNames = { "Map", "Decks", "Allies" };
		Image[] images = new Image[3];
		for (int i = 0; i < 3; i++) {
			// Copying i matters because a C# for loop shares one variable across iterations.
			// Without the copy, every tab's lambda would pass 3 rather than 0, 1 or 2.
			int index = i;
			// Each tab button's Image is collected in tab order, so images[k] belongs to
			// HandleModeSwitch(k).
			images[i] = Build.Button(tabs.gameObject, tabNames[i], tabNames[i], () => tabs.HandleModeSwitch(index)).gameObject.AddComponent<Image>();
		}
		Build.Set(tabs, "images", images);
		Build.Button(tabs.gameObject, "Options", "Options", tabs.HandleOptions);
		Build.Fill(tabs);
		// This second options button sits outside the tab bar and calls
		// CampaignOptionsButton.HandleOptions, not the tabs' handler.
		CampaignOptionsButton optionsButton = Build.Add<CampaignOptionsButton>(shell, "Options");
		Build.Button(optionsButton.gameObject, "Button", "Options", optionsButton.HandleOptions);

		// Each dialog is its own root object; only the reference goes into the manager's named
		// field.
		Build.Set(manager, "campaignOptions", CampaignOptionsDialog());
		Build.Set(manager, "settingsHandler", SettingsDialog());
		Build.Set(manager, "confirmResetHandler", ConfirmResetDialog());
		BuildPopup();
		// The cancel event from BuildScroll gets a listener that hides whatever
		// ScrollController.Current is when cancel fires.
		BuildScroll().AddListener(() => ScrollController.Current.Hide());

		// The story music picker gets two map loop tracks.
		Build.Root("Music").AddComponent<StoryMusicPicker>().tracks = new[] { MusicTrack.MapLoop01, MusicTrack.MapLoop02 };
		Build.Wake();
	}

	/// <summary>The pause dialog (pin toggles, settings, exit, OK).</summary>
	public static CampaignOptions CampaignOptionsDialog () {
		GameObject go = Build.Root("CampaignOptions");
		CampaignOptions options = go.AddComponent<CampaignOptions>();
		Build.Text(go, "Title", "Paused");
		// The toggles write straight to the CampaignOptions properties through lambdas instead of
		// handler methods.
		Build.Set(options, "toggleLockedPins", Build.Toggle(go, "LockedPins", "Show locked pins", v => options.ShowLockedPins = v));
		Build.Set(options, "toggleCompletePins", Build.Toggle(go, "CompletePins", "Show completed pins", v => options.ShowCompletePins = v));
		Build.Button(go, "Settings", "Settings", options.HandleSettings, options);
		Build.Button(go, "Exit", "Exit", options.HandleExit, options);
		// OK becomes the dialog's initial selection.
		Build.Set(options, "initialSelection", Build.Button(go, "OK", "OK", options.HandleOK, options).gameObject);
		return options;
	}

	/// <summary>The settings dialog (volume 0-5, scroll sensitivity 0-4, toggles, ads, clear campaign).</summary>
	public static SettingsHandler SettingsDialog () {
		GameObject go = Build.Root("Settings");
		SettingsHandler settings = go.AddComponent<SettingsHandler>();
		Build.Text(go, "Title", "Settings");
		// Each slider and toggle reports changes to its own SettingsHandler method and is also
		// stored in a field.
		Build.Set(settings, "volumeSlider", Build.Slider(go, "Volume", "Music volume", 0, 5, settings.HandleVolumeChange));
		Build.Set(settings, "sfxToggle", Build.Toggle(go, "SoundEffects", "Sound effects", settings.HandleSoundEffectsToggler));
		Build.Set(settings, "scrollSlider", Build.Slider(go, "ScrollSpeed", "Scroll sensitivity", 0, 4, settings.HandleScrollSpeedChange));
		Build.Set(settings, "vibrateToggle", Build.Toggle(go, "Vibrate", "Vibrate", settings.HandleVibrateToggle));
		Build.Set(settings, "ffwdToggle", Build.Toggle(go, "FastForward", "Fast-forward enemy turns", settings.HandleFastForwardToggle));
		Build.Button(go, "ClearCampaign", "Clear campaign", settings.HandleClearCampaign, settings);
		Build.Set(settings, "restorePurchasesButton", Build.Button(go, "RestorePurchases", "Restore purchases", settings.HandleRestorePurchases, settings).gameObject);
		Build.Set(settings, "removeAdvertsButton", Build.Button(go, "RemoveAdverts", "Remove adverts", settings.HandleRemoveAds, settings).gameObject);
		// The caption contains a line break, so it shows on two lines.
		Build.Set(settings, "removeBannersOnlyButton", Build.Button(go, "BannersOnly", "Show\nRewarded Ads", settings.HandleRemoveBannersOnly, settings).gameObject);
		// OK is the initial selection; Cancel is wired but not stored in a field.
		Build.Set(settings, "initialSelection", Build.Button(go, "OK", "OK", settings.HandleOK, settings).gameObject);
		Build.Button(go, "Cancel", "Cancel", settings.HandleCancel, settings);
		return settings;
	}

	/// <summary>The "clear the campaign?" dialog.</summary>
	public static ConfirmResetHandler ConfirmResetDialog () {
		GameObject go = Build.Root("ConfirmReset");
		ConfirmResetHandler confirm = go.AddComponent<ConfirmResetHandler>();
		Build.Text(go, "Question", "Clear the campaign and start again?");
		Build.Button(go, "Clear", "Clear", confirm.HandleClear, confirm);
		// Cancel, not Clear, is the initial selection.
		Build.Set(confirm, "initialSelection", Build.Button(go, "Cancel", "Cancel", confirm.HandleCancel, confirm).gameObject);
		return confirm;
	}

	/// <summary>The single-card popup: its hidden root holds the full-screen blocker.</summary>
	public static PopupController BuildPopup () {
		GameObject go = Build.Root("Popup");
		PopupController popup = go.AddComponent<PopupController>();
		// rootObject is set directly, and the blocker is placed under this Root child rather than
		// under the popup's top object.
		popup.rootObject = Build.Child(go, "Root");
		Build.Set(popup, "m_blockerButton", Build.Add<PopupBlocker>(popup.rootObject, "Blocker").gameObject);
		// The card prefab is a PopupCardView object built by CardViewBuilder.
		popup.cardPrefab = CardViewBuilder.Build<PopupCardView>("PopupCard").gameObject;
		popup.duration = 0.5f;
		// The popup gets its own empty cancel event, which is not returned, unlike the one in
		// BuildScroll.
		Build.Set(popup, "m_OnCancel", new UnityEngine.Events.UnityEvent());
		return Build.Fill(popup);
	}

	/// <summary>The card carousel: its hidden root holds the blocker and the left/right buttons.
	/// Returns its cancel event (empty) for the scene to wire.</summary>
	public static UnityEngine.Events.UnityEvent BuildScroll () {
		GameObject go = Build.Root("Scroll");
		ScrollController scroll = go.AddComponent<ScrollController>();
		GameObject root = Build.Child(go, "Root");
		Build.Set(scroll, "rootObject", root);
		Build.Set(scroll, "m_blockerButton", Build.Add<ScrollBlocker>(root, "Blocker").gameObject);
		// The left and right buttons sit under the Root child, next to the blocker.
		Build.Button(root, "Left", "<", scroll.HandleLeftButton);
		Build.Button(root, "Right", ">", scroll.HandleRightButton);
		Build.Set(scroll, "cardPrefab", CardViewBuilder.Build<ScrollCardView>("ScrollCard").gameObject);
		// The card camera is added on its own child object under the Scroll root.
		Build.Set(scroll, "cardCamera", Build.Add<Camera>(go, "CardCamera"));
		scroll.scrollSpeed = 1;
		scroll.scrollSeparation = 1;
		// This one event object is both stored in m_OnCancel and returned, so listeners the caller
		// adds reach the controller's cancel event.
		UnityEngine.Events.UnityEvent cancel = new UnityEngine.Events.UnityEvent();
		Build.Set(scroll, "m_OnCancel", cancel);
		Build.Fill(scroll);
		return cancel;
	}
}
