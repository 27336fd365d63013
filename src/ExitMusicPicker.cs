/*
 * Queues its single track once when the scene starts, and nothing after that.
 */
using UnityEngine;

public class ExitMusicPicker : MusicPicker
{
    public MusicTrack track;

    public override void GetStartTrack()
    {
        AudioManager.Instance.MusicQueue.AddLast(track);
    }

    public override void GetNextTrack()
    {
        //do nothing
    }
}
