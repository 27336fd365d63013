/*
 * Builds the tutorial map and the pieces that story maps share. SceneMap00 does inline what
 * FinishMap does for story maps, but without offscreen markers. It puts a TutorialMap with four
 * pins from TutorialLocation on the "Map" root, adds a complete marker wired to OnSubmitTutorial,
 * the location display and the MapTutorial overlay, then fills, registers the root with any
 * current SceneManager and wakes. LocationDisplay is public and is also used by FinishMap.
 * MapTutorial wires its faders, Continue button and prompt into a MapTutorial component.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Map 0, the tutorial map (loaded additively into SceneStory): TutorialMap with four
	/// locations, each a tutorial duel, unlocked one after another; the location display; the
	/// complete marker; the map tutorial. Its root is the SceneManager's "Map" root.
	/// </summary>
	static void SceneMap00 () {
		GameObject root = Build.Root("Map");
		TutorialMap map = root.AddComponent<TutorialMap>();
		map.title = "The Neighbourhood";
		map.sequenceEnd = "Seq_Comic00_End";
		map.sequenceStartNext = "Seq_Comic01_Intro";
		// Unlike Map 1, this map sets no allyCharacters.
		map.rewardCharacters = new[] { "Cards/Packs/Characters/PCK_SurvivorFireFighter", "Cards/Packs/Characters/PCK_SurvivorPoliceOfficer" };
		map.numKeyLocations = 4;

		map.locations = new[] {
			TutorialLocation(root, 1, "The Corner Shop", MapDistrict.Commercial, "Learn the basics: guns, barricades and your first zombies.", "SceneTutorialBasic"),
			TutorialLocation(root, 2, "The Car Park", MapDistrict.Residential, "Some zombies wear armour. Find out how to get through it.", "SceneTutorialArmour"),
			TutorialLocation(root, 3, "The Rooftops", MapDistrict.Industrial, "Some zombies leap over barricades. Be ready for them.", "SceneTutorialLeap"),
			TutorialLocation(root, 4, "The Underpass", MapDistrict.Other, "Zombies pile up in stacks. Learn to bring the pile down.", "SceneTutorialStack"),
		};

		// Same complete marker as in FinishMap, but its button calls OnSubmitTutorial.
		MapCompleteMarker marker = map.completeMarker = Build.Add<MapCompleteMarker>(root, "Complete");
		Build.Button(marker.gameObject, "Button", "Map complete: move on", marker.OnSubmitTutorial);
		marker.gameObject.SetActive(false);

		Build.Set(map, "locationDisplay", LocationDisplay(root));
		// The tutorial overlay is built under the map root, before Build.Fill(map).
		MapTutorial(root);
		Build.Fill(map);
		if (SceneManager.Current != null) SceneManager.Current.SceneRoots["Map"] = root;
		Build.Wake();
	}

	/// <summary>A tutorial pin: Image, Selectable, title caption; playable once `number - 1` locations are won.</summary>
	static TutorialMapLocation TutorialLocation (GameObject map, int number, string title, MapDistrict district, string description, string level) {
		TutorialMapLocation location = Build.Add<TutorialMapLocation>(map, "Location" + number);
		location.gameObject.AddComponent<Image>();
		// Tutorial pins get a Selectable, and story pins built by Location do not.
		location.gameObject.AddComponent<Selectable>();
		location.gameObject.AddComponent<Text>().text = title;
		location.title = title;
		location.district = district;
		location.description = description;
		// Difficulty equals the pin number, 1 to 4.
		location.difficulty = number;
		location.booster = "Tutorial";
		// Visibility trails playability by one and is floored at 0. Pins 1 to 4 get 0/0, 0/1, 1/2
		// and 2/3, the same values as story pins 1 to 4 in Map 1.
		location.unlockVisible = System.Math.Max(0, number - 2);
		location.unlockPlayable = number - 1;
		// Holds a scene name such as "SceneTutorialBasic", whose builder is in SceneTutorialDuels.
		location.tutorialLevel = level;
		// An empty array here, whereas Location stores null when there are no pop-ups.
		location.popUps = new string[0];
		return location;
	}

	/// <summary>The location info panel, with Investigate and Cancel wired.</summary>
	public static MapLocationDisplay LocationDisplay (GameObject parent) {
		MapLocationDisplay display = Build.Add<MapLocationDisplay>(parent, "Display");
		// Investigate comes first in "buttons" and is also the initial selection.
		Button investigate = Build.Button(display.gameObject, "Investigate", "Investigate", display.HandleInvestigate);
		Button cancel = Build.Button(display.gameObject, "Cancel", "Cancel", display.HandleCancel);
		Build.Set(display, "buttons", new[] { investigate, cancel });
		Build.Set(display, "selection", investigate.gameObject);
		Build.Set(display, "cardTextures", new MapLocationDisplay.LocationTexture[0]);
		// Gives the display 5 difficulty stars, 3 reward icons and 5 reward sprites.
		Build.FillArray(display, "difficultyStars", 5);
		Build.FillArray(display, "rewardIcons", 3);
		Build.FillArray(display, "rewardSprites", 5);
		return Build.Fill(display);
	}

	/// <summary>The map tutorial: its 17 faders (captions 0-9, the pin pictures 10-16), the
	/// continue button and prompt.</summary>
	static MapTutorial MapTutorial (GameObject parent) {
		MapTutorial tutorial = Build.Add<MapTutorial>(parent, "Tutorial");
		GameObject go = tutorial.gameObject;
		// The array's order sets each fader's index, so the ten captions must stay before the
		// seven null entries to keep the ranges named above.
		Build.Set(tutorial, "faders", Build.Faders(go, "Caption",
			"Welcome to the city map.",
			"This is the campaign screen: your way across the city.",
			"Pick a location and investigate it to fight there.",
			"Later on you build decks and choose allies here too.",
			"Each pin on the map is a location.",
			"Green pins are story locations you can play.",
			"Blue pins can be played again for loot.",
			"Red pins are still locked.",
			"These first locations teach you how to fight.",
			"Win them all to complete the map.",
			null, null, null, null, null, null, null));
		// Continue starts hidden.
		GameObject button = Build.Button(go, "Continue", "Continue", tutorial.HandleTutorialButton).gameObject;
		button.SetActive(false);
		Build.Set(tutorial, "button", button);
		Build.Set(tutorial, "continueFader", Build.Fader(go, "Prompt", "(click Continue or press Submit)"));
		return tutorial;
	}
}
