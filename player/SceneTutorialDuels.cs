/*
 * Builds the four tutorial duel scenes. Each SceneTutorial method passes BuildTutorialDuel its
 * tutorial index, a pack name, the fader captions (Arrow makes the arrow captions), card texts,
 * dice rolls and draw counts. BuildTutorialDuel calls BuildDuelScene with a callback that creates
 * the DuelInfo and the tutorial object. Only after that call returns does it hook the tutorial's
 * handlers to the scroll viewer's cancel event and to the duel buttons found through ControlsRoot.
 * So it relies on BuildDuelScene having run the callback and created the ScrollController and the
 * "Controls" root.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Pack paths are this prefix, the tutorial name and a suffix. "Basic" with "Player" gives
	/// "Cards/Packs/Tutorial/PCK_TutorialBasicPlayer".
	/// </summary>
	const string TutorialPacks = "Cards/Packs/Tutorial/PCK_Tutorial";

	/// <summary>
	/// A tutorial duel: SceneDuel with TutorialBasicDuel, a DuelInfo in the scene naming the
	/// tutorial's packs (the tutorial map loads these scenes directly and creates none), and the
	/// DuelTutorial script T on "Tutorial": one fader a caption, arrow and background (in the
	/// order of its constants; a null caption is a plain background), six glows, the Continue
	/// button and prompt, its TutorialCards (one text each), scripted rolls and draw counts. The
	/// duel controls also tell the script (nothing in the scripts calls these): Hand and End turn
	/// are its button presses, Cancel (the button, or from the hand) its cancel press.
	/// </summary>
	static void BuildTutorialDuel<T> (int index, string name, string[] captions, string[] cards, int[] rolls, int[] drawCounts) where T : DuelTutorial {
		// Starts null and is set inside the callback. The listener wiring after BuildDuelScene
		// needs it to be set by then.
		T tutorial = null;
		BuildDuelScene(typeof(TutorialBasicDuel), duel => {
			DuelInfo info = Build.Root("DuelInfo").AddComponent<DuelInfo>();
			// The scene methods pass index 0 to 3. Each tutorial uses one zombie pack, and popUps
			// is an empty array.
			info.location = new LocationInfo {
				index = index, playerPack = TutorialPacks + name + "Player", barricadePack = TutorialPacks + name + "Barricades",
				enemyPacks = new[] { TutorialPacks + name + "Zombies" }, popUps = new string[0],
			};
			// After the duel, play goes back to the campaign shell scene.
			info.endScene = "SceneStory";

			GameObject go = Build.Root("Tutorial");
			tutorial = go.AddComponent<T>();
			Build.Set(tutorial, "faders", Build.Faders(go, "Caption", captions));

			GlowGroup glows = Build.Add<GlowGroup>(go, "Glows");
			// The glow order gives each glow's index: Glow0 is the top left and Glow5 is your AP.
			// Each glow is a text object that starts hidden.
			string[] places = { "top left", "top right: end turn", "bottom left: cancel", "bottom right: your hand", "your health", "your AP" };
			GameObject[] glowObjects = new GameObject[places.Length];
			for (int i = 0; i < places.Length; i++) {
				glowObjects[i] = Build.Text(glows.gameObject, "Glow" + i, "(glowing: " + places[i] + ")").gameObject;
				glowObjects[i].SetActive(false);
			}
			Build.Set(glows, "glows", glowObjects);
			Build.Set(tutorial, "glows", glows);

			GameObject button = Build.Button(go, "Continue", "Continue", tutorial.HandleTutorialButton).gameObject;
			button.SetActive(false);
			Build.Set(tutorial, "button", button);
			Build.Set(tutorial, "continueFader", Build.Fader(go, "Prompt", "(click Continue)"));

			// One TutorialCard per card text, named Card0, Card1 and so on.
			TutorialCard[] tutorialCards = new TutorialCard[cards.Length];
			for (int i = 0; i < cards.Length; i++) {
				TutorialCard card = tutorialCards[i] = Build.Add<TutorialCard>(go, "Card" + i);
				card.gameObject.AddComponent<Text>().text = cards[i];
				Build.Set(card, "meshRenderer", card.gameObject.AddComponent<MeshRenderer>());
				// Each card gets a new, empty texture named after the card.
				Build.Set(card, "texture", new Texture2D { name = "Card" + i });
				Build.Set(card, "pulsePlacement", Build.Add<PulseScaler>(card.gameObject, "Placement"));
				Build.Set(card, "pulseTraits", Build.Add<PulseScaler>(card.gameObject, "Traits"));
				// Six icon pulse scalers per card, with "Placement" and "Traits" set separately
				// above.
				PulseScaler[] icons = new PulseScaler[6];
				for (int j = 0; j < icons.Length; j++) icons[j] = Build.Add<PulseScaler>(card.gameObject, "Icon" + j);
				Build.Set(card, "pulseIcons", icons);
			}
			Build.Set(tutorial, "cards", tutorialCards);
			// Rolls and draw counts are stored exactly as passed. Basic, for example, gives rolls
			// {6, 6, 6} and draw counts {1, 4, 1, 5}.
			Build.Set(tutorial, "rolls", rolls);
			Build.Set(tutorial, "drawCounts", drawCounts);
		});

		// Build.Get reads the scroll controller's m_OnCancel event, so cancelling the card
		// carousel also counts as the tutorial's cancel press.
		Build.Get<UnityEngine.Events.UnityEvent>(ScrollController.Current, "m_OnCancel").AddListener(tutorial.HandleCancelPress);
		// Passing true includes inactive buttons, so hidden controls are wired as well.
		foreach (Button b in ControlsRoot().GetComponentsInChildren<Button>(true)) {
			// Buttons are matched by object name only; "Hand" and "EndTurn" both report a button
			// press.
			if (b.name == "Hand" || b.name == "EndTurn") b.onClick.AddListener(tutorial.HandleButtonPress);
			if (b.name == "Cancel") b.onClick.AddListener(tutorial.HandleCancelPress);
		}
	}

	/// <summary>
	/// Returns the first root object named "Controls" that has a DuelControls component, or null
	/// when none matches.
	/// </summary>
	static GameObject ControlsRoot () {
		foreach (GameObject go in Host.RootObjects) {
			if (go.name == "Controls" && go.GetComponent<DuelControls>() != null) return go;
		}
		return null;
	}

	/// <summary>The caption of an arrow fader.</summary>
	static string Arrow (string what) {
		// Arrow("your AP") gives "(arrow: your AP)".
		return "(arrow: " + what + ")";
	}

	/// <summary>
	/// Index 0: 36 plain captions, ten arrow captions and a final null, four card texts, three
	/// rolls of 6 and four draw counts.
	/// </summary>
	static void SceneTutorialBasic () {
		BuildTutorialDuel<DuelTutorialBasic>(0, "Basic", new[] {
			"Welcome to your first fight. Time to learn the basics.",
			"First: looking around the table.",
			"Drag to move the view, pinch or scroll to zoom.",
			"Try it now: you have a few seconds.",
			"This is your health. If it reaches zero, you lose.",
			"These are your action points (AP). Placing and using cards costs AP.",
			"It's your turn.",
			"You'll need guns to hold the zombies off.",
			"Open your hand and place the Hunting Rifle in one of your slots.",
			"This is the Hunting Rifle you placed.",
			"Top left: the AP it costs to place.",
			"Firing it costs AP each time too.",
			"This icon is the damage of each shot.",
			"This one is its ammo: the shots it has.",
			"Its traits are listed here. They change how it works.",
			"One rifle won't be enough.",
			"Open your hand again and put the Hollow Points on your rifle.",
			"Your rifle is now modded.",
			"The Hollow Points add to its damage.",
			"Some mods take traits away too.",
			"A plus or a minus shows what a mod changed.",
			"That's all for now. End your turn.",
			"At the end of a turn you may put a card from your hand at the back of your deck.",
			"You'll draw it again later.",
			"Keep your cards this time: press Cancel.",
			"A zombie! This is a Zombie Bruiser.",
			"A zombie comes onto the table when the dice roll at least this number.",
			"Zombies fill the slots from left to right...",
			"...always taking the first free one.",
			"This is its health.",
			"Damage beyond its health is lost.",
			"Select your rifle, then the zombie, to shoot it.",
			"You still have AP. Place the Beretta 92 from your hand.",
			"The zombies' turns can be fast-forwarded with this button.",
			"You can make that the default in the settings.",
			"That's everything. Now finish them off!",
			Arrow("your health"), Arrow("your AP"), Arrow("your hand, bottom right"), Arrow("fast-forward, top right"),
			Arrow("the AP cost"), Arrow("the first icon"), Arrow("the second icon"), Arrow("the third icon"),
			Arrow("the traits"), Arrow("the modded value"), null,
		}, new[] {
			"[Hunting Rifle] place: 2 AP; damage 5; ammo 4; traits: piercing",
			"[Hunting Rifle, modded] place: 2 AP; damage 5+2; ammo 4; traits: -piercing",
			"[Hollow Points] place: 1 AP on a gun; damage +2; removes piercing",
			"[Zombie Bruiser] roll: 4; damage 4; armour 1; health 6",
		}, new[] { 6, 6, 6 }, new[] { 1, 4, 1, 5 });
	}

	static void SceneTutorialArmour () {
		// Index 1: eleven captions, two arrows, a null, three card texts, two rolls and draw
		// counts {1, 5}.
		BuildTutorialDuel<DuelTutorialArmour>(1, "Armour", new[] {
			"This fight is about armour.",
			"Meet the Riot Zombie. It still wears its riot gear.",
			"This icon is its armour.",
			"Armour takes that much off the damage of every hit.",
			"Piercing weapons ignore armour.",
			"Your Hunting Rifle is one of them.",
			"Look for the Piercing trait.",
			"Be careful when modding.",
			"Hollow Points add damage, but take Piercing away.",
			"Barricades have armour...",
			"...and so do some zombies. Now fight!",
			Arrow("the second icon"), Arrow("the traits"), null,
		}, new[] {
			"[Riot Zombie] roll: 5; damage 3; armour 2; health 5",
			"[Hunting Rifle] place: 2 AP; damage 5; ammo 4; traits: piercing",
			"[Hollow Points] place: 1 AP on a gun; damage +2; removes piercing",
		}, new[] { 6, 6 }, new[] { 1, 5 });
	}

	static void SceneTutorialLeap () {
		// Index 2: one card text, two rolls of 6 and four draw counts, the same as the Basic
		// tutorial's.
		BuildTutorialDuel<DuelTutorialLeap>(2, "Leap", new[] {
			"Some zombies don't stop at the barricades.",
			"This is a Zombie Hound.",
			"Its trait lets it leap over a gap in your barricades.",
			"End your turn and watch what it does.",
			"It leapt through the gap into your row.",
			"Leapers look for an open slot:",
			"one whose barricade was killed, or never there.",
			"Guns are no use this close. Use melee.",
			"A melee weapon strikes once, then goes back into your deck.",
			"Try it: open your hand and use the Chain Lock on the hound.",
			"That's all. Finish the fight!",
			Arrow("the traits"), null,
		}, new[] {
			"[Zombie Hound] roll: 3; damage 2; health 2; traits: leaps over barricades",
		}, new[] { 6, 6 }, new[] { 1, 5, 1, 5 });
	}

	static void SceneTutorialStack () {
		// Index 3: the "the traits" arrow appears twice. The ten card texts cover the Shuffler,
		// three stack sizes, four plain Shufflers and two guns.
		BuildTutorialDuel<DuelTutorialStack>(3, "Stack", new[] {
			"Some zombies pile up on each other.",
			"This is a Shuffler.",
			"Its trait lets it stack on its own kind.",
			"Here five Shufflers share one slot.",
			"This icon shows how many are in the stack.",
			"A normal gun only hits the top one...",
			"...so only one comes off the stack.",
			"The Sten Gun has the Kill Stack trait.",
			"Its hits go through the whole stack.",
			"Three came off in one go.",
			"That's it. Bring the pile down!",
			Arrow("the fourth icon"), Arrow("the traits"), Arrow("the traits"), null,
		}, new[] {
			"[Shuffler] roll: 2; damage 1; health 2; traits: stacks",
			"[Shuffler stack] 5 in the stack", "[Shuffler stack] 4 in the stack", "[Shuffler stack] 1 left",
			"[Shuffler]", "[Shuffler]", "[Shuffler]", "[Shuffler]",
			"[Hunting Rifle] hits the top of a stack",
			"[Sten Gun] place: 1 AP; damage 2; ammo 8; traits: kill stack",
		}, new[] { 6, 6, 6 }, new[] { 2, 5 });
	}
}
