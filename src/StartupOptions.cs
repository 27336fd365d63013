/*
 * Audio and vibration toggles for the startup screen. The settings are read from EngineSettings
 * and written straight back on each toggle, and the button sprites follow the current state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StartupOptions : MonoBehaviour {

	public Image audioButtonImage;
	public Sprite audioOnSprite;
	public Sprite audioOffSprite;

	public Image vibrateButtonImage;
	public Sprite vibrateOnSprite;
	public Sprite vibrateOffSprite;


	bool muted = false;
	bool vibrate = false;

	bool oldSoundEffects;
	int oldMusicVolume;



	void Start () {
		EngineSettings.LoadSettings();
		vibrate = EngineSettings.Vibrate;
		oldSoundEffects = EngineSettings.EnableSoundEffects;
		oldMusicVolume = EngineSettings.VolumeMusic;

		// Mute is inferred only when sound effects are off and music volume is 0. The values to
		// restore are then replaced by on and 5, so unmuting does not bring back silence.
		if (!oldSoundEffects && (oldMusicVolume == 0)){
			muted = true;

			//NOTE: We need these stored for setting options if muted
			oldSoundEffects = true;
			oldMusicVolume = 5;
		}
		else {
			muted = false;
		}

		SetButtonImage();

		EventSystem.current.SetSelectedGameObject (audioButtonImage.gameObject);
	}


	void SetButtonImage () {
		if (muted) {
			audioButtonImage.sprite = audioOffSprite;
		}
		else {
			audioButtonImage.sprite = audioOnSprite;
		}

		if (vibrate) {
			vibrateButtonImage.sprite = vibrateOnSprite;
		}
		else {
			vibrateButtonImage.sprite = vibrateOffSprite;
		}
	}

	public void HandleMuteOption () {
		muted = !muted;

		if (muted) {
			EngineSettings.VolumeMusic = 0;
			EngineSettings.EnableSoundEffects = false;
		}
		else {
			// Unmuting restores the values captured in Start, not any values set elsewhere since
			// then.
			EngineSettings.VolumeMusic = oldMusicVolume;
			EngineSettings.EnableSoundEffects = oldSoundEffects;
		}

		SetButtonImage();
	}

	public void HandleVibrateOption () {
		vibrate = !vibrate;

		if (vibrate) {
			EngineSettings.Vibrate = true;
		}
		else {
			EngineSettings.Vibrate = false;
		}

		SetButtonImage();
    }
}
