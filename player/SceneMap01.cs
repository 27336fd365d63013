/*
 * Builds the first story map, Downtown, in code. SceneMap01 puts a Map on the "Map" root, sets its
 * title, end and next sequences, ally and reward characters and key-location count, then builds
 * six pins through Location and passes the root to FinishMap. Location turns short pack and reward
 * names into full resource paths with the constants below, and lays each pin out on a zigzag.
 * FinishMap has to run after map.locations is set, because it sizes and captions the offscreen
 * markers from that array. It ends by registering the root with the current SceneManager, when
 * there is one, and calling Build.Wake.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Prefix for each enemy pack name in Location, so "Horde" becomes
	/// "Cards/Packs/Zombies/PCK_Horde".
	/// </summary>
	const string Zombies = "Cards/Packs/Zombies/PCK_";
	/// <summary>
	/// Prefix for reward list names; Location adds it only to non-empty names.
	/// </summary>
	const string Rewards = "Cards/Lists/Rewards/CL_";
	/// <summary>
	/// Names are appended with no separator, so "Medic" gives
	/// "Cards/Packs/Characters/PCK_SurvivorMedic".
	/// </summary>
	const string Allies = "Cards/Packs/Characters/PCK_Survivor";

	/// <summary>
	/// Map 1 (loaded additively into SceneStory): Map with six locations (four story ones, unlocked
	/// one after another, and two repeatable ones for loot), an offscreen marker per location, the
	/// location display and the complete marker. Its root is the SceneManager's "Map" root.
	/// </summary>
	static void SceneMap01 () {
		GameObject root = Build.Root("Map");
		Map map = root.AddComponent<Map>();
		map.title = "Downtown";
		map.sequenceEnd = "Seq_Comic01_End";
		map.sequenceStartNext = "Seq_Comic02_Intro";
		map.allyCharacters = new[] { Allies + "FireFighter", Allies + "Medic", Allies + "PoliceOfficer", Allies + "HeavyWeapons", Allies + "Chemist" };
		// Both reward characters are also among the five allies above.
		map.rewardCharacters = new[] { Allies + "Medic", Allies + "HeavyWeapons" };
		// Four is the number of non-repeatable pins below (1 to 4); the two loot pins are left out
		// of it.
		map.numKeyLocations = 4;

		// After the description come the arguments difficulty, repeatable, unlockVisible,
		// unlockPlayable, enemy packs, reward points, three reward lists and any pop-up lines.
		// Pins 4 and 6 pass empty reward names with 0 points. Pin 1 is the only one that passes
		// pop-ups.
		map.locations = new[] {
			Location(root, 1, "The Supermarket", MapDistrict.Commercial, "The dead wander the aisles. Clear them out and take what you find.",
				1, false, 0, 0, new[] { "Shamblers" }, 1, "Guns", "Melee", "General",
				"The shelves are picked clean, but the zombies are still here.", "Win to claim your pick of the loot."),
			Location(root, 2, "The Police Station", MapDistrict.Landmark, "The armoury may still hold weapons, if you can get past the horde.",
				2, false, 0, 1, new[] { "Horde" }, 2, "GunMods", "Guns", "Barricade"),
			Location(root, 3, "The Hospital", MapDistrict.Residential, "Two swarms fight over the wards. Medical supplies wait inside.",
				3, false, 1, 2, new[] { "Horde", "Bruisers" }, 1, "General", "Barricade", "Melee"),
			Location(root, 4, "The Fire Station", MapDistrict.Industrial, "The last stand of the city's fire crews. Nothing left to take, only survivors to save.",
				4, false, 2, 3, new[] { "Bruisers" }, 0, "", "", ""),
			Location(root, 5, "The Back Alleys", MapDistrict.Other, "Stragglers gather here. A good place to scavenge, again and again.",
				2, true, 0, 1, new[] { "Shamblers" }, 1, "Melee", "Barricade", "General"),
			Location(root, 6, "The Petrol Station", MapDistrict.Commercial, "A few zombies by the pumps. Practice, with nothing to gain.",
				1, true, 0, 0, new[] { "Stragglers" }, 0, "", "", ""),
		};

		// FinishMap reads map.locations, so this call must come after the array is assigned.
		FinishMap(root, map);
	}

	/// <summary>The parts every later map has beside its locations: an offscreen marker per
	/// location, the complete marker and the location display; the root becomes the "Map" root.</summary>
	static void FinishMap (GameObject root, Map map) {
		// The RectTransform cast throws unless the child Build.Child returns has a RectTransform.
		GameObject offscreen = map.offscreenMarkerRoot = Build.Child(root, "Offscreen");
		((RectTransform)offscreen.transform).sizeDelta = new Vector2(800, 600);
		// Markers are indexed like locations, so offscreenMarkers[i] belongs to locations[i],
		// while the object names count from Marker1.
		map.offscreenMarkers = new MapLocationOffscreenMarker[map.locations.Length];
		for (int i = 0; i < map.locations.Length; i++) {
			GameObject marker = Build.Child(offscreen, "Marker" + (i + 1));
			marker.AddComponent<Image>();
			MapLocationOffscreenMarker offscreenMarker = map.offscreenMarkers[i] = marker.AddComponent<MapLocationOffscreenMarker>();
			marker.AddComponent<Text>().text = "(" + map.locations[i].title + " is off the screen)";
			// Gives the marker's "arrows" field eight entries.
			Build.FillArray(offscreenMarker, "arrows", 8);
		}

		// The complete marker is built hidden. Its button calls OnSubmit; the tutorial map uses
		// OnSubmitTutorial instead.
		MapCompleteMarker complete = map.completeMarker = Build.Add<MapCompleteMarker>(root, "Complete");
		Build.Button(complete.gameObject, "Button", "Map complete: move on", complete.OnSubmit);
		complete.gameObject.SetActive(false);

		// The shared location display goes under the same root as the pins.
		Build.Set(map, "locationDisplay", LocationDisplay(root));
		Build.Fill(map);
		// The guard lets the map build when there is no current SceneManager; otherwise the root
		// is stored under "Map".
		if (SceneManager.Current != null) SceneManager.Current.SceneRoots["Map"] = root;
		Build.Wake();
	}

	/// <summary>A map pin with its duel data; the title shows on the pin. Empty reward names mean
	/// no list (rewardPoints 0).</summary>
	static MapLocation Location (GameObject map, int number, string title, MapDistrict district, string description, int difficulty,
		bool repeatable, int unlockVisible, int unlockPlayable, string[] packs, int rewardPoints, string reward1, string reward2, string reward3,
		params string[] popUps) {
		// Objects are named by the 1-based pin number, e.g. "Location5".
		MapLocation location = Build.Add<MapLocation>(map, "Location" + number);
		location.gameObject.AddComponent<Image>();
		// Only the caption gets the " (loot)" suffix; location.title below keeps the plain title.
		location.gameObject.AddComponent<Text>().text = title + (repeatable ? " (loot)" : "");
		((RectTransform)location.transform).sizeDelta = new Vector2(40, 40);
		// x steps 70 per pin from -250, and y alternates 40 for odd numbers and -40 for even ones.
		// Pin 1 lands at (-180, 40), pin 2 at (-110, -40) and pin 6 at (170, -40).
		location.transform.localPosition = new Vector3(-250 + number * 70, (number % 2) * 80 - 40, 0);
		location.title = title;
		location.district = district;
		location.description = description;
		location.difficulty = difficulty;
		// The booster name follows from repeatable alone: "Loot" for repeatable pins, "Story" for
		// the rest.
		location.booster = repeatable ? "Loot" : "Story";
		location.repeatable = repeatable;
		location.unlockVisible = unlockVisible;
		location.unlockPlayable = unlockPlayable;
		location.enemyPacks = System.Array.ConvertAll(packs, p => Zombies + p);
		location.rewardPoints = rewardPoints;
		// An empty reward name stays empty rather than becoming the bare prefix.
		location.rewardCards1 = reward1 == "" ? "" : Rewards + reward1;
		location.rewardCards2 = reward2 == "" ? "" : Rewards + reward2;
		location.rewardCards3 = reward3 == "" ? "" : Rewards + reward3;
		// With no pop-up lines this stores null, not an empty array. Tutorial pins store an empty
		// array instead.
		location.popUps = popUps.Length > 0 ? popUps : null;
		return location;
	}
}
