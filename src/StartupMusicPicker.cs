/*
 * Queues nothing when the scene starts, then queues the neutral track each time the audio manager
 * asks for more.
 */
using UnityEngine;

public class StartupMusicPicker : MusicPicker
{
    public MusicTrack startup;
    public MusicTrack neutral;

    public override void GetStartTrack()
    {
    }

    public override void GetNextTrack()
    {
        AudioManager.Instance.MusicQueue.AddLast(neutral);
    }
}
