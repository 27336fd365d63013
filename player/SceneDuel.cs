using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static partial class Scenes {
	static partial void RegisterDuel () {
		Host.RegisterScene("SceneDuel", () => BuildDuelScene(typeof(BasicDuel)));
		Host.RegisterScene("ScenePurchase", ScenePurchase);
		Host.RegisterScene("SceneMap01", SceneMap01);
	}

	/// <summary>
	/// Builds a duel scene and wakes it: the SceneManager (UI groups for the states none, play,
	/// pending, hand, zombies, ffwd and the tutorial ones tuteHand, tuteEnd, tuteCancel, tuteFfwd;
	/// the turn options, settings and reset dialogs), the table (TableController, camera, card
	/// prefab; its slot views are renamed by row and column, e.g. "Table/PlayerDeploy0"), the duel
	/// script of type <paramref name="duelType"/> (a Duel: BasicDuel, or TutorialBasicDuel) on the
	/// root "Duel" with its discard caption, the loading screen, the duel controls
	/// ("Controls/Hand", "Controls/Zombies", "Controls/EndTurn", "Controls/Options",
	/// "Controls/Cancel", "Controls/FastForward", "Controls/NormalSpeed") and a status line, the
	/// card stacks, the draw, scroll and popup card viewers, the fight overlay, dice roller,
	/// location popups, rescue prompt and the music.
	/// <paramref name="extra"/> runs before the scene wakes, with the "Duel" root: add there (or as
	/// new Build.Root objects, which wake with the scene) what a scene variant needs, e.g. a
	/// DuelInfo and a DuelTutorial script. Returns the duel script (awake once this returns).
	/// </summary>
	public static Duel BuildDuelScene (System.Type duelType, System.Action<GameObject> extra = null) {
		GameObject managerObject = Build.Root("SceneManager");
		SceneManager manager = AddSceneManager(managerObject, ("initialUIState", "none"));

		// The table first: the duel places its cards into the table's views as it loads.
		GameObject table = Build.Root("Table");
		TableController controller = table.AddComponent<TableController>();
		table.AddComponent<Text>().text = "the table (selected: Left/Right/Up/Down move, Submit picks, Inspect shows a card)";
		GameObject camObject = Build.Child(table, "Camera");
		camObject.AddComponent<Camera>();
		camObject.AddComponent<Physics2DRaycaster>().enabled = false;
		TableCamera cam = camObject.AddComponent<TableCamera>();
		cam.extentsMax = new Rect(-150, -200, 300, 400);
		cam.extentsMin = new Rect(-75, -100, 150, 200);
		cam.startingBounds = cam.extentsMax;
		cam.movementCurve = AnimationCurve.Linear(0, 0, 1, 1);
		cam.movementDuration = 0.5f;
		controller.cam = cam;
		controller.cardPrefab = TableCard();
		controller.scrollSpeed = 1;
		Build.Trigger(table, EventTriggerType.Submit, controller.HandleSubmit);
		Build.Trigger(table, EventTriggerType.Move, controller.HandleMove);
		TableBackground background = Build.Add<TableBackground>(table, "Background");
		background.cameraObject = camObject;

		GameObject duelObject = Build.Root("Duel");
		Duel duel = (Duel)duelObject.AddComponent(duelType);
		Build.Set(duel, "m_discardCaption", Build.Fader(duelObject, "DiscardCaption", "Choose a card to put at the bottom of your deck, or Cancel to keep them all."));

		GameObject loading = Build.Root("Loading");
		LoadingScreen loadingScreen = loading.AddComponent<LoadingScreen>();
		Build.Text(loading, "Title", "Loading the duel...");
		Build.Set(loadingScreen, "m_RemoveAdsButton", Build.Button(loading, "RemoveAds", "Remove adverts", loadingScreen.RemoveAds));
		Build.Fill(loadingScreen);

		GameObject controlsObject = Build.Root("Controls");
		DuelControls controls = controlsObject.AddComponent<DuelControls>();
		controlsObject.AddComponent<DuelStatus>().text = Build.Text(controlsObject, "Status", "");
		GameObject hand = Build.Button(controlsObject, "Hand", "Your hand", controls.HandlePlayerHandButtonClick).gameObject;
		GameObject zombies = Build.Button(controlsObject, "Zombies", "Zombie hand", controls.HandleZombieHandButtonClick).gameObject;
		GameObject endTurn = Build.Button(controlsObject, "EndTurn", "End turn", controls.HandleTurnButtonClick).gameObject;
		GameObject options = Build.Button(controlsObject, "Options", "Turn options", controls.HandleTurnOptionsButtonClick).gameObject;
		GameObject cancel = Build.Button(controlsObject, "Cancel", "Cancel", controls.HandleCancel).gameObject;
		GameObject ffwd = Build.Button(controlsObject, "FastForward", "Fast-forward", () => controls.FastForward = true).gameObject;
		GameObject normal = Build.Button(controlsObject, "NormalSpeed", "Normal speed", () => controls.FastForward = false).gameObject;
		Build.Set(manager, "uiGroups", new[] {
			Group(new[] { "play", "tuteHand" }, hand),
			Group(new[] { "play", "zombies", "ffwd" }, zombies, options),
			Group(new[] { "play", "tuteEnd" }, endTurn),
			Group(new[] { "pending", "tuteCancel" }, cancel),
			Group(new[] { "zombies", "tuteFfwd" }, ffwd),
			Group(new[] { "ffwd" }, normal),
		});

		GameObject stacks = Build.Root("Stacks");
		Stack(stacks, "PlayerHand", Faction.Player, CardStackView.DeckType.Hand);
		Stack(stacks, "PlayerDeck", Faction.Player, CardStackView.DeckType.Deck);
		Stack(stacks, "PlayerGraveyard", Faction.Player, CardStackView.DeckType.Graveyard);
		Stack(stacks, "ZombieHand", Faction.Enemy, CardStackView.DeckType.Hand);
		Stack(stacks, "ZombieDeck", Faction.Enemy, CardStackView.DeckType.Deck);
		Stack(stacks, "ZombieGraveyard", Faction.Enemy, CardStackView.DeckType.Graveyard);

		BuildDraw();
		BuildScroll();
		BuildPopup();

		FightOverlay fight = Build.Root("Fight").AddComponent<FightOverlay>();
		Build.Set(fight, "attackerText", Build.Text(fight.gameObject, "Attacker", ""));
		Build.Set(fight, "defenderText", Build.Text(fight.gameObject, "Defender", ""));
		Build.Set(fight, "resultText", Build.Text(fight.gameObject, "Result", ""));
		DiceRoller dice = Build.Root("Dice").AddComponent<DiceRoller>();
		Build.Set(dice, "rollText", Build.Text(dice.gameObject, "Roll", ""));
		Popups popups = Build.Root("Popups").AddComponent<Popups>();
		Build.Set(popups, "caption", Build.Text(popups.gameObject, "Caption", ""));
		Build.Text(popups.gameObject, "Prompt", "(click to continue)");

		AdPromptRescue rescue = Build.Root("Rescue").AddComponent<AdPromptRescue>();
		GameObject prompt = Build.Child(rescue.gameObject, "Prompt");
		Build.Text(prompt, "Question", "Watch a video to be rescued?");
		Build.Set(rescue, "initialSelection", Build.Button(prompt, "Accept", "Watch", rescue.HandleAccept).gameObject);
		Build.Button(prompt, "Decline", "No thanks", rescue.HandleDecline);
		Build.Set(rescue, "prompt", prompt);

		Build.Set(manager, "turnOptionsHandler", TurnOptionsDialog());
		Build.Set(manager, "settingsHandler", SettingsDialog());
		Build.Set(manager, "confirmResetHandler", ConfirmResetDialog());

		DuelMusicPicker music = Build.Root("Music").AddComponent<DuelMusicPicker>();
		music.intro = MusicTrack.DuelIntro;
		music.random = new[] { MusicTrack.DuelLoop01, MusicTrack.DuelLoop02, MusicTrack.DuelLoop03, MusicTrack.DuelLoop04 };
		music.flavour = new[] { MusicTrack.DuelFlavour01, MusicTrack.DuelFlavour02 };
		music.attack = new[] { MusicTrack.Attack01, MusicTrack.Attack02 };

		if (extra != null) extra(duelObject);
		Build.Wake();
		return duel;
	}

	static SceneManager.UIGroup Group (string[] states, params GameObject[] objects) {
		return new SceneManager.UIGroup { states = states, objects = objects };
	}

	/// <summary>The table slot prefab: markers (hidden), three attachment children with captions,
	/// pointer and submit input wired to the view.</summary>
	static GameObject TableCard () {
		TableCardView view = CardViewBuilder.Build<TableCardView>("TableCard");
		GameObject go = view.gameObject;
		Marker(view.selectionMarker, "can be chosen");
		Marker(view.highlightMarker, "selected");
		Marker(view.stunnedMarker, "stunned");
		view.childObjects = new GameObject[3];
		Text[] captions = new Text[3];
		for (int i = 0; i < 3; i++) {
			view.childObjects[i] = Build.Add<MeshRenderer>(go, "Mod" + i).gameObject;
			captions[i] = Build.Text(Build.Child(go, "Attached" + i), "Text", "");
		}
		Build.Set(view, "m_ChildCaptions", captions);
		Build.Trigger(go, EventTriggerType.PointerDown, view.HandlePointerDown);
		Build.Trigger(go, EventTriggerType.PointerUp, view.HandlePointerUp);
		Build.Trigger(go, EventTriggerType.Submit, view.HandleSubmit);
		Build.Trigger(go, EventTriggerType.Move, view.HandleMove);
		return go;
	}

	static void Marker (GameObject marker, string text) {
		marker.AddComponent<Text>().text = text;
		marker.SetActive(false);
	}

	static void Stack (GameObject parent, string name, Faction faction, CardStackView.DeckType type) {
		CardStackView stack = Build.Add<CardStackView>(parent, name);
		stack.faction = faction;
		stack.type = type;
		stack.counter = Build.Text(stack.gameObject, "Count", "");
		stack.meshRenderer = stack.gameObject.AddComponent<MeshRenderer>();
		stack.textureEmpty = new Texture2D { name = "Empty" };
		stack.textureCardBack = new Texture2D { name = "CardBack" };
	}

	/// <summary>The drawn-cards reveal: its hidden root holds the blocker (a click ends it).</summary>
	static DrawController BuildDraw () {
		GameObject go = Build.Root("Draw");
		DrawController draw = go.AddComponent<DrawController>();
		draw.rootObject = Build.Child(go, "Root");
		Build.Set(draw, "m_blockerButton", Build.Add<DrawBlocker>(draw.rootObject, "Blocker").gameObject);
		draw.cardPrefab = CardViewBuilder.Build<DrawCardView>("DrawCard").gameObject;
		draw.scrollSpeed = 1;
		draw.scrollSeparation = 0.5f;
		draw.completionDelay = 1;
		return Build.Fill(draw);
	}

	/// <summary>The turn options dialog (settings, remove own cards, taunt, forfeit, OK).</summary>
	static TurnOptionsHandler TurnOptionsDialog () {
		GameObject go = Build.Root("TurnOptions");
		TurnOptionsHandler options = go.AddComponent<TurnOptionsHandler>();
		Build.Text(go, "Title", "Turn options");
		Build.Button(go, "Settings", "Settings", options.HandleSettings, options);
		Build.Set(options, "removeCardsButton", Build.Button(go, "RemoveCards", "Remove own cards", options.HandleRemoveCards, options).gameObject);
		Build.Button(go, "Taunt", "Taunt the zombies", options.HandleTaunt, options);
		Build.Button(go, "Forfeit", "Forfeit", options.HandleForfeit, options);
		Build.Set(options, "initialSelection", Build.Button(go, "OK", "OK", options.HandleOK, options).gameObject);
		return options;
	}

	/// <summary>
	/// The duel's status line (health, AP, turn, state), standing in for the scene's HUD; it also
	/// names the table's slot views by row and column so that each has its own path.
	/// </summary>
	class DuelStatus : MonoBehaviour {
		public Text text;
		bool named;

		void Update () {
			if (!named && TableController.Current != null) {
				foreach (TableCardView view in TableController.Current.GetComponentsInChildren<TableCardView>(true)) {
					view.gameObject.name = view.row.ToString() + view.column;
					named = true;
				}
			}
			Duel duel = Duel.Current;
			if (duel == null || duel.PlayerHealth == null || duel.CurrentState == null) return;
			text.text = "Health " + duel.PlayerHealth.Value + "/" + duel.PlayerMaxHealth + "  AP " + duel.PlayerAP.Value
				+ "  Turn " + duel.TurnCount + "  (" + duel.CurrentState + ")";
		}
	}
}
