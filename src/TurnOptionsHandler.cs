using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// This class handles the Turn Options dialog
public class TurnOptionsHandler :
    MonoBehaviour,
    ICancelHandler,
    IPauseButtonHandler,
    IMenuButtonHandler
{
    // Public properties
    public static TurnOptionsHandler Current { get; private set; }

    [SerializeField] GameObject initialSelection;
    [SerializeField] GameObject removeCardsButton;

    // Private fields
    string state;
    float timeScale;
    GameObject selection;

    // Public method to initialise the class
    public void Initialise()
    {
        // Handle turn options handler already existing
        if (Current != null)
        {
            // Any existing instance, this one included, causes destruction, so Initialise must run
            // only once per object.
            Destroy(gameObject);
            return;
        }

        // Initialise the singleton
        Current = this;

        // Hide the dialog by default
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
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

        if (Tutorial.Current == null)
        {
            // Inside the tutorial this button keeps whatever active state it already had.
            removeCardsButton.SetActive((Duel.Current.CurrentState == "PlayerPlay") && (!Popups.Current.Blocking));
        }

        selection = EventSystem.current.currentSelectedGameObject;
        EventSystem.current.SetSelectedGameObject(initialSelection);

        // SceneManager.Current must be set here, because it is used without a null check.
        state = SceneManager.Current.CurrentUIState;
        SceneManager.Current.SetUIState("none");

        timeScale = Time.timeScale;
        Time.timeScale = 0.0f;
    }

    // Private method to hide the dialog
    void Hide()
    {
        gameObject.SetActive(false);

        if (state != null)
        {
            SceneManager.Current.SetUIState(state);
        }

        Time.timeScale = timeScale;

        EventSystem.current.SetSelectedGameObject(selection);
    }

    // UI RESPONSES -----------------------------------------------------------

    public void HandleSettings()
    {
        // Hide restores the original UI state and time scale first, so Settings saves those rather
        // than "none" and zero.
        Hide();
        SettingsHandler.Current.Show();
    }

    public void HandleRemoveCards()
    {
        Hide();
        DuelManager.Instance.PromptRemoveCards();
    }

    public void HandleForfeit()
    {
        Hide();

        // Ensure any popup menu is hidden
        if (Popups.Current != null)
        {
            Popups.Current.Hide();
        }

        // Setting Outcome directly records a loss; any popup is hidden beforehand.
        Duel.Current.Outcome = DuelOutcome.Lose;
    }

    public void HandleTaunt()
    {
        Hide();
        // Assigns rather than adds, so repeated taunts leave the modifier at 5.
        Duel.Current.EnemyRollModifier = 5;
    }

    public void HandleOK()
    {
        Hide();
    }

    public void HandleCancel()
    {
        Hide();
    }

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
