/*
 * Holds the player's options as static fields with defaults, which LoadSettings replaces with
 * whatever PlayerPrefs holds. Each flag is stored as an int: 1 for true, 0 for false. Only
 * VolumeMusic does more than store its value; its setter also passes the value on to the
 * AudioManager.
 */
using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs. LoadSettings reads them and SaveSettings writes
/// them; in between they change in memory only. Music volume runs 0 to 5 (the music source
/// volume is a fifth of it) and scroll sensitivity 0 to 4, with 2 the middle.
/// </summary>
public static class EngineSettings {
	/// <summary>
	/// PlayerPrefs keys; renaming one strands the value saved under the old key, and the default is
	/// read instead.
	/// </summary>
	const string c_KeyVolumeMusic = "settings_volume_music";
	const string c_KeySoundEffects = "settings_sound_effects";
	const string c_KeyScrollSensitivity = "settings_scroll_sensitivity";
	const string c_KeyVibrate = "settings_vibrate";
	const string c_KeyFastForward = "settings_fast_forward";
	const string c_KeyDisableBannersOnly = "settings_disable_banners_only";
	const string c_KeyShowTutorials = "settings_show_tutorials";

	/// <summary>
	/// Defaults until LoadSettings runs; each one is also the fallback when its key has never been
	/// saved.
	/// </summary>
	static int volumeMusic = 5;
	static bool enableSoundEffects = true;
	static int scrollSensitivity = 2;
	static bool vibrate = false;
	static bool fastForwardEnemyTurns = false;
	static bool disableBannersOnly = false;
	static bool showTutorials = true;

	/// <summary>
	/// A change reaches the playing music at once.
	/// </summary>
	public static int VolumeMusic {
		get { return volumeMusic; }
		set {
			volumeMusic = value;
			// With no AudioManager yet, the value is only stored.
			if (AudioManager.Instance != null) {
				AudioManager.Instance.MusicVolume = value;
			}
		}
	}

	public static bool EnableSoundEffects {
		get { return enableSoundEffects; }
		set { enableSoundEffects = value; }
	}

	public static int ScrollSensitivity {
		get { return scrollSensitivity; }
		set { scrollSensitivity = value; }
	}

	public static bool Vibrate {
		get { return vibrate; }
		set { vibrate = value; }
	}

	public static bool FastForwardEnemyTurns {
		get { return fastForwardEnemyTurns; }
		set { fastForwardEnemyTurns = value; }
	}

	public static bool DisableBannersOnly {
		get { return disableBannersOnly; }
		set { disableBannersOnly = value; }
	}

	public static bool ShowTutorials {
		get { return showTutorials; }
	}

	public static void LoadSettings () {
		// Goes through the property rather than the field, so a loaded volume also reaches the
		// AudioManager; e.g. a saved 3 sets MusicVolume to 3.
		VolumeMusic = PlayerPrefs.GetInt (c_KeyVolumeMusic, volumeMusic);
		// The current value is the fallback, so a missing key leaves it unchanged; any stored int
		// other than 0 reads back as true.
		enableSoundEffects = PlayerPrefs.GetInt (c_KeySoundEffects, enableSoundEffects ? 1 : 0) != 0;
		scrollSensitivity = PlayerPrefs.GetInt (c_KeyScrollSensitivity, scrollSensitivity);
		vibrate = PlayerPrefs.GetInt (c_KeyVibrate, vibrate ? 1 : 0) != 0;
		fastForwardEnemyTurns = PlayerPrefs.GetInt (c_KeyFastForward, fastForwardEnemyTurns ? 1 : 0) != 0;
		disableBannersOnly = PlayerPrefs.GetInt (c_KeyDisableBannersOnly, disableBannersOnly ? 1 : 0) != 0;
		showTutorials = PlayerPrefs.GetInt (c_KeyShowTutorials, showTutorials ? 1 : 0) != 0;
	}

	public static void SaveSettings () {
		PlayerPrefs.SetInt (c_KeyVolumeMusic, volumeMusic);
		PlayerPrefs.SetInt (c_KeySoundEffects, enableSoundEffects ? 1 : 0);
		PlayerPrefs.SetInt (c_KeyScrollSensitivity, scrollSensitivity);
		PlayerPrefs.SetInt (c_KeyVibrate, vibrate ? 1 : 0);
		PlayerPrefs.SetInt (c_KeyFastForward, fastForwardEnemyTurns ? 1 : 0);
		PlayerPrefs.SetInt (c_KeyDisableBannersOnly, disableBannersOnly ? 1 : 0);
		// Writes the keys to storage now, rather than leaving them until the application quits.
		PlayerPrefs.Save ();
	}
}
