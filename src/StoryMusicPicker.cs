/*
 * Switches between the first two tracks, starting with tracks[0]. It queues one each time the
 * audio manager's queue runs out.
 */
using UnityEngine;

public class StoryMusicPicker : MusicPicker
{
    public MusicTrack[] tracks;
    int track = 1;

    public override void GetStartTrack()
    {
        // do nothing
    }

    public override void GetNextTrack()
    {
        track = 1 - track;
        AudioManager.Instance.MusicQueue.AddLast(tracks[track]);
    }
}
