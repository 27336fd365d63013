/*
 * Singleton kept across scene loads, carrying the duel's location, ally pack and end scene into
 * the duel and its Outcome back out to the story and reward scenes.
 */
using UnityEngine;

public class DuelInfo : MonoBehaviour
{
    #region Singleton
    public static DuelInfo Current { get; private set; }
    /// <summary>
    /// The first instance persists through scene loads; any later copy destroys its own GameObject.
    /// </summary>
    private void Awake()
    {
        if (Current != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Current = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    private void OnDestroy()
    {
        if (Current == this)
        {
            Current = null;
        }
    }
    #endregion

    #region Asset strings
    // Factions
    [UnityAsset(typeof(CardPack), "asset")]
    public string ally = null;
    #endregion

    #region Duel data
    /// <summary>
    /// Indicates how the Duel ended
    /// </summary>
    public DuelOutcome Outcome { get; set; }

    /// <summary>
    /// Level information
    /// </summary>
    public LocationInfo location;

    public string endScene;
    #endregion

    #region Helpers
    /// <summary>
    /// A duel needs a barricade pack path and an enemy pack list; an empty string or an empty list
    /// still counts as valid.
    /// </summary>
    public bool Valid
    {
        get
        {
            if (location.barricadePack == null)
                return false;
            if (location.enemyPacks == null)
                return false;

            return true;
        }
    }
    #endregion
}
