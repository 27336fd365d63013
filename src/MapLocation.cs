/*
 * MapLocation is a map marker for a playable location. Setup compares Map.Current.Progress with
 * unlockVisible and unlockPlayable to set Visible, Locked, the marker sprite and its fade. Clicks
 * and submit events both go through HandleClick, which opens the location's info panel only for
 * unlocked, uncompleted locations. Cancel opens the campaign options instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapLocation : MonoBehaviour, ISubmitHandler, ICancelHandler, IPointerClickHandler
{
    public string title;
    public MapDistrict district;
    public string description;
    public int rewardPoints = 1;

    public int difficulty;
    public string booster;

    public bool completed;
    public bool repeatable;

    public int unlockVisible;
    public int unlockPlayable;

    [UnityAsset(typeof(CardPack))]
    public string[] enemyPacks;
    [UnityAsset(typeof(CardList))]
    public string rewardCards1;
    [UnityAsset(typeof(CardList))]
    public string rewardCards2;
    [UnityAsset(typeof(CardList))]
    public string rewardCards3;

    public string[] popUps;

    public int LocationIndex
    {
        get;
        set;
    }

    public bool Visible
    {
        get;
        private set;
    }
    public bool Locked
    {
        get;
        private set;
    }

    private Image marker;

    /// <summary>
    /// Setup dereferences marker, so it must run after Awake on an object that has an Image
    /// component.
    /// </summary>
    private void Awake()
    {
        marker = GetComponent<Image>();
    }

    public void Setup()
    {
        // For example, with unlockVisible 3 and unlockPlayable 5, a progress of 2 hides the
        // object, and a progress of 4 shows it locked with the invalid marker.
        if(Map.Current.Progress < unlockVisible)
        {
            Visible = false;
            Locked = true;
            gameObject.SetActive(false);
        }
        else
        {
            Visible = true;
            if(Map.Current.Progress < unlockPlayable)
            {
                marker.sprite = Map.Current.markerInvalid;
                Locked = true;
            }
            else
            {
                // Repeatable locations get the loot sprite and one-off locations the story sprite.
                if(repeatable)
                {
                    marker.sprite = Map.Current.markerLoot;
                } 
                else
                {
                    marker.sprite = Map.Current.markerStory;
                }

                // A completed location stays visible but locked, drawn white at half alpha.
                if(completed)
                {
                    Locked = true;
                    Color faded = Color.white;
                    faded.a = 0.5f;
                    marker.color = faded;
                }    
                else
                {
                    Locked = false;
                }
            }
        }
    }

    public void HandleClick()
    {
        // The Locked check also blocks locations that are visible but below unlockPlayable.
        if(!completed && !Locked)
        {
            // Opens the info panel with the scene name "SceneStory" and plays a sound effect.
            Map.Current.LocationDisplay.DisplayLocationInfo(this, "SceneStory");
            AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        HandleClick();
    }

    public void OnSubmit(BaseEventData eventData)
    {
        HandleClick();
    }
    public void OnCancel(BaseEventData eventData)
    {
        CampaignOptions.Current.Show();
    }
}
