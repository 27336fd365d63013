/*
 * Plays sound effects and gapless background music for the whole game from one persistent
 * instance. Effects rotate through a pool of sources. Music switches between two sources. Start
 * plays the first track. Shortly before each track ends, Update takes the next track from a queue
 * that the scene's music picker fills. It schedules that track to start exactly when the current
 * one ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    public enum ClipHandle : int
    {
        ImpactHit = 0,
        ImpactMiss = 1,
        CardFlick = 2,
        CardFlickMulti = 3,
        DiceRoll = 4,
    }

    /// <summary>
    /// This array is indexed by ClipHandle values, so its order must match the enum.
    /// </summary>
    public AudioClip[] effects;
    public AudioClip[] musicTracks;
    /// <summary>
    /// These are lengths in seconds, matched to musicTracks by position. They, not the clips,
    /// decide when the next track is scheduled.
    /// </summary>
    public float[] musicTrackLengths;
    /// <summary>
    /// How many seconds before the current track ends the next one is scheduled.
    /// </summary>
    public float preempt = 1;

    public static AudioManager Instance
    {
        get; private set;
    }
    public int MusicVolume
    {
        get
        {
            return EngineSettings.VolumeMusic;
        }
        set
        {
            foreach (AudioSource source in musicSources)
            {
                // A setting of 5 gives full volume, and a setting of 3 gives 0.6.
                source.volume = value / 5f;
            }
        }
    }

    private LinkedList<MusicTrack> m_MusicQueue = new LinkedList<MusicTrack>();
    MusicPicker musicPicker;
    [SerializeField] AudioSource[] musicSources;
    [SerializeField] AudioSource[] effectSources;

    int musicSource;
    int effectSource;
    double nextMusicEventTime;
    bool faded;

    void Awake()
    {
        // Only the first instance is kept. Any later copy, for example from reloading a scene,
        // destroys itself.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void PlayEffect(ClipHandle handle)
    {
        if (EngineSettings.EnableSoundEffects)
        {
            if (effectSources != null)
            {
                // Rotating through the pool keeps a new effect from cutting off one that is still
                // playing, unless more effects overlap than there are sources.
                effectSources[effectSource].clip = effects[(int)handle];
                effectSources[effectSource].Play();
                effectSource++;
                if (effectSource >= effectSources.Length)
                {
                    effectSource = 0;
                }
            }
        }
    }

    public void SetSceneMusic(MusicPicker picker)
    {
        musicPicker = picker;
    }

    public LinkedList<MusicTrack> MusicQueue
    {
        get { return m_MusicQueue; }
    }

    public bool PlayingMusic
    {
        get; private set;
    }

    void Start()
    {
        // Track 0 plays on source 0, so the next scheduled track uses source 1.
        musicSource = 1;
        musicSources[0].clip = musicTracks[0];
        musicSources[0].Play();
        nextMusicEventTime = AudioSettings.dspTime + musicTrackLengths[0];
        PlayingMusic = true;
    }

    void Update()
    {
        double time = AudioSettings.dspTime;
        // Example: with preempt 1 and a first track 60 seconds long, the next track is scheduled
        // about 59 seconds in and starts at the 60 second mark.
        if (time + preempt > nextMusicEventTime)
        {
            if (m_MusicQueue.Count == 0)
            {
                // The picker is asked only when the queue is empty. If it adds nothing, the check
                // runs again next frame.
                musicPicker.GetNextTrack();
            }
            if (m_MusicQueue.Count != 0)
            {
                int next = (int)m_MusicQueue.First.Value;
                AudioClip nextClip = musicTracks[next];
                m_MusicQueue.RemoveFirst();
                AudioSource nextSrc = musicSources[musicSource];
                // Switching between 0 and 1 means the scheduled clip never replaces the one still
                // playing.
                musicSource = 1 - musicSource;

                nextSrc.clip = nextClip;
                nextSrc.PlayScheduled(nextMusicEventTime);
                // The end time advances from the scheduled start, not from the current time, so
                // frame timing adds no gaps.
                nextMusicEventTime += musicTrackLengths[next];
            }
        }
    }

    public void FadeOutMusic(float duration)
    {
        if (MusicVolume > 0)
        {
            StartCoroutine(FadeOutMusicCoroutine(duration));
        }
    }

    public void FadeInMusic(float duration)
    {
        if (faded)
        {
            StartCoroutine(FadeInMusicCoroutine(duration));
        }
    }

    IEnumerator FadeOutMusicCoroutine(float duration)
    {
        // Example: a volume setting of 3 and a duration of 2 start at 0.6 and fall by 0.3 per
        // second.
        float volume = MusicVolume / 5f;
        float dps = volume / duration;
        // Marking the music as faded lets a later FadeInMusic call take effect.
        faded = true;

        while (volume > 0)
        {
            yield return null;
            volume -= dps * Time.deltaTime;
            if (volume < 0)
            {
                volume = 0;
            }
            foreach (AudioSource source in musicSources)
            {
                source.volume = volume;
            }
        }
    }

    IEnumerator FadeInMusicCoroutine(float duration)
    {
        float volume = 0;
        float target = MusicVolume / 5f;
        float dps = target / duration;

        while (volume < target)
        {
            yield return null;
            volume += dps * Time.deltaTime;
            if (volume > target)
            {
                volume = target;
            }
            foreach (AudioSource source in musicSources)
            {
                source.volume = volume;
            }
        }
        faded = false;
    }
}
