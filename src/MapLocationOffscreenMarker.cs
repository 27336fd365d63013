/*
 * Shows an arrow at a given position for a map location, choosing the sprite by direction. It
 * colours the arrow by the same rules MapLocation.Setup uses: inactive below unlockPlayable, loot
 * or story colour by repeatable, and half alpha when completed. Hiding the arrow just deactivates
 * the object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class MapLocationOffscreenMarker : MonoBehaviour
{
    [SerializeField] private Sprite[] arrows;

    [SerializeField] private Color colourStory;
    [SerializeField] private Color colourLoot;
    [SerializeField] private Color colourInactive;

    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    public void ShowOffscreenMarker(MapDirection direction, Vector3 position, MapLocation location)
    {
        // arrows[0] holds the sprite for direction value 1, so a direction value of 0 would index
        // -1 and throw.
        image.sprite = arrows[(int)direction - 1];
        transform.position = position;
        gameObject.SetActive(true);

        // Unlike MapLocation.Setup, this check does not look at unlockVisible.
        if (Map.Current.Progress < location.unlockPlayable)
        {
            image.color = colourInactive;
        }
        else
        {
            Color col;
            if (location.repeatable)
            {
                col = colourLoot;
            }
            else
            {
                col = colourStory;
            }

            if (location.completed)
            {
                // col is a copy of the Color struct, so changing its alpha leaves the serialized
                // colours unchanged.
                col.a = 0.5f;
            }

            image.color = col;
        }
    }

    public void HideOffscreenMarker()
    {
        gameObject.SetActive(false);
    }
}
