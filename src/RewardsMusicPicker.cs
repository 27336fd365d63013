/*
 * Opens with music that matches the last duel's outcome, then goes on with the neutral track.
 */
using UnityEngine;

public class RewardsMusicPicker : MusicPicker
{
    public MusicTrack victory;
    public MusicTrack defeat;
    public MusicTrack neutral;

    public override void GetStartTrack()
    {
        // The neutral track is kept when there is no duel info, or when the outcome is not win,
        // lose or retreat.
        MusicTrack track = neutral;

        if (DuelInfo.Current != null) {
            switch (DuelInfo.Current.Outcome) {
            case DuelOutcome.Win:
                track = victory;
                break;
            case DuelOutcome.Lose:
            case DuelOutcome.Retreat:
                track = defeat;
                break;
            }
        }

        AudioManager.Instance.MusicQueue.AddLast(track);
    }

    public override void GetNextTrack()
    {
        AudioManager.Instance.MusicQueue.AddLast(neutral);
    }
}
