using UnityEngine;

public static partial class Scenes {
	/// <summary>Map 1's end: its end comic (on to the ally reward scene), map 2's intro and map 2.</summary>
	static partial void RegisterCampaignEnd () {
		Host.RegisterScene("SceneMap02", SceneMap02);
		Host.RegisterScene("Seq_Comic01_End", () => BuildComic("SceneAllyReward", new[] { MusicTrack.MenuLoop, MusicTrack.GameOutro },
			new[] { "Downtown falls quiet behind you.", "At the fire station, two more survivors held out." },
			new[] { "A medic and a heavy weapons expert. They have seen enough of the city.", "They want to come with you." }));
		Host.RegisterScene("Seq_Comic02_Intro", () => BuildComic("SceneStory", new[] { MusicTrack.MenuLoop, MusicTrack.GameIntro },
			new[] { "The radio voice is clearer now: it comes from the docks.", "A boat, they say. A way out." },
			new[] { "Load up, pick an ally, and head for the water." }));
	}

	/// <summary>
	/// Map 2, the campaign's last map (loaded additively into SceneStory), built like map 1: Map with
	/// three story locations unlocked one after another and a repeatable one for loot, an offscreen
	/// marker per location, the location display and the complete marker. With no map after it, its
	/// end goes to SceneExit.
	/// </summary>
	static void SceneMap02 () {
		GameObject root = Build.Root("Map");
		Map map = root.AddComponent<Map>();
		map.title = "The Docks";
		map.sequenceEnd = "SceneExit";
		map.sequenceStartNext = "SceneExit";
		map.allyCharacters = new[] { Allies + "FireFighter", Allies + "Medic", Allies + "PoliceOfficer", Allies + "HeavyWeapons", Allies + "Chemist" };
		map.rewardCharacters = new string[0];
		map.numKeyLocations = 3;

		map.locations = new[] {
			Location(root, 1, "The Warehouses", MapDistrict.Industrial, "Crates of supplies, and the dead sleeping between them.",
				3, false, 0, 0, new[] { "Horde" }, 1, "Guns", "GunMods", "General"),
			Location(root, 2, "The Fish Market", MapDistrict.Commercial, "The stalls are overturned. Something big moves behind them.",
				4, false, 0, 1, new[] { "Horde", "Bruisers" }, 2, "Melee", "Barricade", "General"),
			Location(root, 3, "The Pier", MapDistrict.Landmark, "The boat waits at the end of the pier, and so does the swarm.",
				5, false, 1, 2, new[] { "Bruisers" }, 0, "", "", ""),
			Location(root, 4, "The Boatyard", MapDistrict.Other, "Stragglers wander among the hulls. Scavenge here as often as you like.",
				2, true, 0, 0, new[] { "Shamblers" }, 1, "Guns", "Melee", "Barricade"),
		};

		FinishMap(root, map);
	}
}
