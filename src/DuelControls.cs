/*
 * Forwards UI button presses and the fast-forward toggle to DuelManager, and tracks which glow
 * highlights are lit so one shared pulse effect runs only while at least one glow is on.
 */
using UnityEngine;

public class DuelControls : MonoBehaviour
{
    #region Logic
    public void HandlePlayerHandButtonClick()
    {
        DuelManager.Instance.HandlePlayerHandButtonClick();
    }
    public void HandleZombieHandButtonClick()
    {
        DuelManager.Instance.HandleZombieHandButtonClick();
    }
    public void HandleTurnButtonClick()
    {
        DuelManager.Instance.HandleTurnButtonClick();
    }
    public void HandleTurnOptionsButtonClick()
    {
        DuelManager.Instance.HandleTurnOptionsButtonClick();
    }
    public void HandleCancel()
    {
        DuelManager.Instance.HandleCancel();
    }
    public bool FastForward
    {
        get { return DuelManager.Instance.FastForward; }
        set { DuelManager.Instance.FastForward = value; }
    }
    #endregion

    #region Glows
    [SerializeField] PulseFader glowPulse;
    [SerializeField] GameObject[] glows;
    /// <summary>
    /// Number of glows currently turned on through SetGlow.
    /// </summary>
    int activeGlows = 0;

    /// <summary>
    /// Setting a glow to its current state changes nothing; the pulse starts when the count rises
    /// from 0 and hides whenever it reaches 0. handle is cast to an index into glows.
    /// </summary>
    public void SetGlow(GlowHandle handle, bool glow)
    {
        int glowIndex = (int)handle;

        int prevActive = activeGlows;

        if (glows[glowIndex].activeSelf && !glow)
        {
            glows[glowIndex].SetActive(false);
            activeGlows--;
        }
        if (!glows[glowIndex].activeSelf && glow)
        {
            glows[glowIndex].SetActive(true);
            activeGlows++;
        }

        if (activeGlows == 0)
            glowPulse.Hide();
        else if (prevActive == 0)
            glowPulse.Show();
    }
    #endregion
}
