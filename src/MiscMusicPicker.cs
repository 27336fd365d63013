/*
 * Queues nothing when the scene starts, then queues the same track every time the audio manager
 * asks.
 */
using UnityEngine;

public class MiscMusicPicker : MusicPicker
{
    public MusicTrack track;

    public override void GetStartTrack()
    {
        // do nothing
    }

    public override void GetNextTrack()
    {
        AudioManager.Instance.MusicQueue.AddLast(track);
    }
}
