/*
 * Runs a modal settings dialog backed by EngineSettings: Initialise registers the single instance,
 * loads stored values into the controls and hides the dialog, Show saves the focused control,
 * scene UI state and time scale and then pauses time, and Hide puts all three back. Control
 * callbacks write straight into EngineSettings, and within this class only HandleOK calls
 * SaveSettings. Every way of closing the dialog goes through Hide, so Show must run before it for
 * the saved values to mean anything.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// This class handles the Settings dialog
public class SettingsHandler :
    MonoBehaviour,
    ICancelHandler,
    IPauseButtonHandler,
    IMenuButtonHandler
{
    // Private constants
    private const string c_CaptionBannersOnly = "Show\nRewarded Ads";
    private const string c_CaptionAllAdverts = "Remove\nAll Adverts";

    // Private fields
    string state;
    float timeScale;
    GameObject selection;
    Text bannersOnlyText;
    EventSystem m_EventSystem;

    // Public properties
    public static SettingsHandler Current { get; private set; }

    [SerializeField] Slider volumeSlider;
    [SerializeField] Toggle sfxToggle;
    [SerializeField] Slider scrollSlider;
    [SerializeField] Toggle vibrateToggle;
    [SerializeField] Toggle ffwdToggle;
    [SerializeField] GameObject initialSelection;
    [SerializeField] GameObject restorePurchasesButton;
    [SerializeField] GameObject removeAdvertsButton;
    [SerializeField] GameObject removeBannersOnlyButton;

    // Public method to initialise the class
    public void Initialise()
    {
        // Handle settings handler already existing
        if (Current != null && Current != this)
        {
            // A second instance destroys itself, and the existing Current keeps serving.
            Destroy(gameObject);
            return;
        }

        // Initialise the singleton
        Current = this;
        // The true argument includes inactive children, so the caption is found even while the
        // button is hidden; indexing [0] throws if the button has no Text.
        bannersOnlyText = removeBannersOnlyButton.GetComponentsInChildren<Text>(true)[0];

        // Hide the dialog by default
        gameObject.SetActive(false);

        // Initialise UI from settings
        volumeSlider.value = EngineSettings.VolumeMusic;
        sfxToggle.isOn = EngineSettings.EnableSoundEffects;
        scrollSlider.value = EngineSettings.ScrollSensitivity;
        vibrateToggle.isOn = EngineSettings.Vibrate;
        ffwdToggle.isOn = EngineSettings.FastForwardEnemyTurns;
    }

    void OnDestroy()
    {
        // Only the registered instance clears Current, so destroying a rejected duplicate leaves
        // the live singleton in place.
        if (Current == this)
        {
            // Free up the singleton
            Current = null;
        }
    }

    // Public method to show the dialog
    public void Show()
    {
        gameObject.SetActive(true);

        selection = EventSystem.current.currentSelectedGameObject;
        EventSystem.current.SetSelectedGameObject(initialSelection);

        if (SceneManager.Current != null)
        {
            // Saved for Hide to restore; with no SceneManager, state keeps its earlier value or
            // null.
            state = SceneManager.Current.CurrentUIState;
            SceneManager.Current.SetUIState("none");
        }

        timeScale = Time.timeScale;
        Time.timeScale = 0.0f;

        // Shown only on iPhone builds and only while the platform reports ads as shown.
        restorePurchasesButton.SetActive((Application.platform == RuntimePlatform.IPhonePlayer) && GamePlatform.Instance.ShowAds);
        bool adsSupported = GamePlatform.Instance.AdSupported;
        removeAdvertsButton.SetActive(adsSupported);

        bool hackyBannersOnlyActive = false;

        removeBannersOnlyButton.SetActive(hackyBannersOnlyActive);

        if (hackyBannersOnlyActive)
        {
            if (EngineSettings.DisableBannersOnly)
            {
                bannersOnlyText.text = c_CaptionAllAdverts;
            }
            else
            {
                bannersOnlyText.text = c_CaptionBannersOnly;
            }
        }
    }

    // Private method to hide the dialog
    void Hide()
    {
        gameObject.SetActive(false);

        if ((state != null) && (SceneManager.Current != null))
        {
            SceneManager.Current.SetUIState(state);
        }

        Time.timeScale = timeScale;

        EventSystem.current.SetSelectedGameObject(selection);
    }

    // UI RESPONSES -----------------------------------------------------------

    public void HandleVolumeChange(float volume)
    {
        // The slider value is truncated, so 7.9 stores 7.
        EngineSettings.VolumeMusic = (int)volume;
    }

    public void HandleSoundEffectsToggler(bool enable)
    {
        EngineSettings.EnableSoundEffects = enable;
    }

    public void HandleScrollSpeedChange(float speed)
    {
        EngineSettings.ScrollSensitivity = (int)speed;
    }

    public void HandleVibrateToggle(bool enable)
    {
        EngineSettings.Vibrate = enable;
    }

    public void HandleFastForwardToggle(bool enable)
    {
        EngineSettings.FastForwardEnemyTurns = enable;
    }

    public void HandleClearCampaign()
    {
        // Hide runs first so time scale and UI state are back before the confirmation dialog
        // opens.
        Hide();
        ConfirmResetHandler.Current.Show();
    }

    public void HandleRestorePurchases()
    {
        Hide();
        GamePlatform.Instance.RestorePurchases();
    }

    public void HandleRemoveAds()
    {
        // Blocks input while the purchase runs; the instance is kept so the callback re-enables
        // that same event system.
        m_EventSystem = EventSystem.current;
        m_EventSystem.enabled = false;
        GamePlatform.Instance.RemoveAds(OnRemoveAdsComplete);
    }

    void OnRemoveAdsComplete(bool purchased)
    {
        // Runs for either purchase result: input comes back and the dialog closes.
        m_EventSystem.enabled = true;
        m_EventSystem = null;

        Hide();
    }

    public void HandleRemoveBannersOnly()
    {
        // Flips the flag and matches the caption; the change is stored only when HandleOK saves.
        EngineSettings.DisableBannersOnly = !EngineSettings.DisableBannersOnly;

        if (EngineSettings.DisableBannersOnly)
        {
            bannersOnlyText.text = c_CaptionAllAdverts;
        }
        else
        {
            bannersOnlyText.text = c_CaptionBannersOnly;
        }
    }

    public void HandleOK()
    {
        // The cancel paths skip this, leaving changes in memory but unsaved.
        EngineSettings.SaveSettings();

        if (SceneManager.Current != null)
        {
            SceneManager.Current.SetUIState(state);
        }

        Hide();
    }

    public void HandleCancel()
    {
        Hide();
    }

    /// <summary>
    /// Cancel, menu and pause events all close without saving, like HandleCancel.
    /// </summary>
    public void OnCancel(BaseEventData data)
    {
        Hide();
    }

    public void OnMenuButton(BaseEventData eventData)
    {
        Hide();
    }

    public void OnPauseButton(BaseEventData eventData)
    {
        Hide();
    }
}
