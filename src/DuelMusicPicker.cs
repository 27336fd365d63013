/*
 * Picks duel music. It opens with the intro track. While the fight overlay is active, it queues
 * random attack tracks. Otherwise it queues random general tracks, with a rare two-part flavour
 * pair.
 */
using UnityEngine;

public class DuelMusicPicker : MusicPicker
{
    public MusicTrack intro;
    public MusicTrack[] random;
    public MusicTrack[] flavour;
    public MusicTrack[] attack;
    bool previouslyFlavouring;
    public int flavourChance = 10;

    public override void GetStartTrack()
    {
        AudioManager.Instance.MusicQueue.AddLast(intro);
    }

    public override void GetNextTrack()
    {
        if(FightOverlay.Current != null && FightOverlay.Current.gameObject.activeInHierarchy)
        {
            int value = Random.Range(0, attack.Length);
            AudioManager.Instance.MusicQueue.AddLast(attack[value]);
        }
        else
        {
            if(!previouslyFlavouring)
            {
                // The upper bound is excluded, so with flavourChance 10 there is a 1 in 10 chance.
                int value = Random.Range(0, flavourChance);
                if(value == 1)
                {
                    AudioManager.Instance.MusicQueue.AddLast(flavour[0]);
                    AudioManager.Instance.MusicQueue.AddLast(flavour[1]);
                    previouslyFlavouring = true;
                    return;
                }
            }
            else
            {
                // Clearing the flag here means the flavour pair never plays twice in a row.
                previouslyFlavouring = false;
            }
            int range = Random.Range(0, random.Length);
            AudioManager.Instance.MusicQueue.AddLast(random[range]);
        }
    }
}
