/*
 * Runs a panel's ComicTimeSegments one after another and raises onComplete once the last finishes.
 * Initialise starts PlaySegments, which sets both scene faders' visibility from the current
 * segment's blocking flag and runs UpdateSegment until that segment reports Complete. Unblock and
 * Blocked act on the segment at currentSegment. Reset restores every segment and parks
 * currentSegment at -1, so neither touches a segment until playback starts again.
 */
using UnityEngine;
using System.Collections;

public class ComicPanel : MonoBehaviour
{
    public int width;
    public int height;

    int currentSegment = 0;

    public ComicTimeSegment[] segments;

    void Awake()
    {
        foreach(ComicTimeSegment segment in segments)
        {
            segment.Awake();
        }
    }

    public int PageNumber { get; set; }
    public event System.Action onComplete;

    public void Initialise()
    {
        Complete = false;
        StartCoroutine(PlaySegments());
    }

    IEnumerator PlaySegments()
    {
        // Waits one frame, and only then moves currentSegment off the -1 that Reset leaves.
        yield return null;
        currentSegment = 0;

        while (currentSegment < segments.Length)
        {
            SceneManager.Current.Faders[0].Visible = segments[currentSegment].blocking;
            SceneManager.Current.Faders[1].Visible = segments[currentSegment].blocking;
            yield return StartCoroutine("UpdateSegment", segments[currentSegment]);
            currentSegment++;
        }

        Complete = true;
        // ComicManager subscribes here, so a finished panel advances the comic.
        onComplete();
    }

    IEnumerator UpdateSegment(ComicTimeSegment segment)
    {
        while (segment.State != ComicTimeSegment.ComicTimeSegmentState.Complete)
        {
            // Yields before each Update, so a segment gets its first Update one frame after it
            // starts.
            yield return null;
            segment.Update();
        }
    }

    public void Reset()
    {
        currentSegment = -1;
        // Awake restores each segment's state and loop count too; the segment's Reset only rewinds
        // a loop.
        foreach (ComicTimeSegment segment in segments)
        {
            segment.Awake();
        }
        Complete = false;
    }

    public void Unblock()
    {
        // The range check covers -1 after Reset and the index past the end once every segment has
        // run.
        if (currentSegment < segments.Length && currentSegment >= 0)
        {
            ComicTimeSegment segment = segments[currentSegment];
            segment.Unblock();
        }
    }

    public bool Complete {get; set;}

    public int CurrentSegment { get { return currentSegment; } }
    public bool Blocked 
    {
        get 
        {
            if (segments != null && currentSegment >= 0 && currentSegment < segments.Length)
            {
                return segments[currentSegment].blocking;
            }
            return false;
        }
    }

    void OnDrawGizmos()
    {
        if (width > 0 && height > 0)
        {
            Vector3[] corners = new Vector3[4];
            // width/2 is integer division: a width of 5 draws 2 units either side of the centre.
            corners[0].x = transform.position.x - width/2;
            corners[0].y = transform.position.y - height/2;
            corners[0].z = transform.position.z;

            corners[1].x = transform.position.x + width/2;
            corners[1].y = transform.position.y - height/2;
            corners[1].z = transform.position.z;

            corners[2].x = transform.position.x + width/2;
            corners[2].y = transform.position.y + height/2;
            corners[2].z = transform.position.z;

            corners[3].x = transform.position.x - width/2;
            corners[3].y = transform.position.y + height/2;
            corners[3].z = transform.position.z;

            Gizmos.DrawLine(corners[0],corners[1]);
            Gizmos.DrawLine(corners[1],corners[2]);
            Gizmos.DrawLine(corners[2],corners[3]);
            Gizmos.DrawLine(corners[3],corners[0]);
        }
    }
}
