/*
 * Base class for choosing each scene's music. On Start it registers with the audio manager, then
 * queues its opening track.
 */
using UnityEngine;
public abstract class MusicPicker : MonoBehaviour
{
    void Start()
    {
        AudioManager.Instance.SetSceneMusic(this);

        GetStartTrack();
    }

    public abstract void GetStartTrack();

    public abstract void GetNextTrack();
}
