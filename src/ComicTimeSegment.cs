/*
 * Plays one timed stretch of a comic. In Awake, the transform, visibility, sound and vibration
 * keyframes are each sorted by time into a forward list. Each Update moves any key whose time has
 * passed onto a reverse list, animating transform keys and starting visibility fades. Reset pushes
 * the consumed keys back in time order and zeroes the timer, which lets a segment loop. Awake must
 * run before Update, because Update reads the lists without null checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
[System.Serializable]
public class ComicTimeSegment
{
	[System.Serializable]
	public struct ComicVisualKeyframe
	{
		public float time;
		public ComicElementTransform subject;
		public int targetState;
		public float duration;
		public AnimationCurve interpolation;
	}
	[System.Serializable]
	public struct ComicVisibilityKeyframe
	{
		public float time;
		public ComicElementVisibility subject;
		public float visibility;
		public float duration;
	}
	[System.Serializable]
	public struct ComicAudioKeyframe
	{
		public float time;
		public AudioClip audio;
	}
	[System.Serializable]
	public struct ComicVibrationKeyframe
	{
		public float time;
		public float duration;
	}
	
	public enum ComicTimeSegmentState
	{
		None,
		Playing,
		Looping,
		Blocking,
		Complete
	}
	
	/// <summary>
	/// Length of the timeline in seconds of Time.deltaTime; once timer exceeds it, the segment
	/// loops or completes.
	/// </summary>
	public float duration;
	
	/// <summary>
	/// A blocking, non-looping segment keeps its state past duration until Unblock is called or
	/// timer passes duration + timeout.
	/// </summary>
	public bool blocking;
	public float timeout;
	
	public bool looping;
	/// <summary>
	/// Counts restarts, not plays: with loopLimit 2 the timeline runs 3 times before Complete.
	/// </summary>
	public int loopLimit;
	
	public ComicVisualKeyframe[] keyframes;
	public ComicVisibilityKeyframe[] visibilities;
	public ComicAudioKeyframe[] soundEffects;
	public ComicVibrationKeyframe[] vibrations;

	/// <summary>
	/// forward holds pending keys in ascending time; reverse holds fired keys newest first, so
	/// Reset can rebuild forward with AddFirst.
	/// </summary>
	private LinkedList<ComicVisualKeyframe> forward;
	private LinkedList<ComicVisualKeyframe> reverse;
	
	private LinkedList<ComicVisibilityKeyframe> visForward;
	private LinkedList<ComicVisibilityKeyframe> visReverse;
	
	private LinkedList<ComicAudioKeyframe> sfxForward;
	private LinkedList<ComicAudioKeyframe> sfxReverse;
	
	private LinkedList<ComicVibrationKeyframe> vibForward;
	private LinkedList<ComicVibrationKeyframe> vibReverse;
	
	public ComicTimeSegmentState State { get; private set; }
	
	private TransKeyframeComparer keyframeComparer = new TransKeyframeComparer();
	public class TransKeyframeComparer : IComparer<ComicVisualKeyframe>
	{
		public int Compare(ComicVisualKeyframe x, ComicVisualKeyframe y)
		{
			// The time difference is scaled to milliseconds and truncated: 0.5 vs 0.4 gives 100,
			// while 0.4003 vs 0.4 gives 0, so keys under 1 ms apart count as equal.
			return (int)(1000f*(x.time - y.time));
		}
	}
	
	private VisKeyframeComparer visKeyframeComparer = new VisKeyframeComparer();
	public class VisKeyframeComparer : IComparer<ComicVisibilityKeyframe>
	{
		public int Compare(ComicVisibilityKeyframe x, ComicVisibilityKeyframe y)
		{
			return (int)(1000f*(x.time - y.time));
		}
	}

	private SfxKeyframeComparer sfxKeyframeComparer = new SfxKeyframeComparer();
	public class SfxKeyframeComparer : IComparer<ComicAudioKeyframe>
	{
		public int Compare(ComicAudioKeyframe x, ComicAudioKeyframe y)
		{
			return (int)(1000f*(x.time - y.time));
		}
	}
	
	private VibKeyframeComparer vibKeyframeComparer = new VibKeyframeComparer();
	public class VibKeyframeComparer : IComparer<ComicVibrationKeyframe>
	{
		public int Compare(ComicVibrationKeyframe x, ComicVibrationKeyframe y)
		{
			return (int)(1000f*(x.time - y.time));
		}
	}
	
	private float timer;
	private int loopCount;
	
	private ComicPanel panel;
	
	public void Awake()
	{
		State = ComicTimeSegmentState.Playing;
		
		// Empty or missing arrays still get empty lists, so Update never meets a null list after
		// Awake.
		if (keyframes == null || keyframes.Length == 0)
		{
			forward = new LinkedList<ComicVisualKeyframe>();
			reverse = new LinkedList<ComicVisualKeyframe>();
		}
		else
		{
			// Sorting a copy leaves the serialized array in its authored order.
			List<ComicVisualKeyframe> keyList = new List<ComicVisualKeyframe>(keyframes);
			keyList.Sort(keyframeComparer);
			
			forward = new LinkedList<ComicVisualKeyframe>(keyList);
			reverse = new LinkedList<ComicVisualKeyframe>();
		}
		
		if (visibilities == null || visibilities.Length == 0)
		{
			visForward = new LinkedList<ComicVisibilityKeyframe>();
			visReverse = new LinkedList<ComicVisibilityKeyframe>();
		}
		else
		{
			List<ComicVisibilityKeyframe> visList = new List<ComicVisibilityKeyframe>(visibilities);
			visList.Sort(visKeyframeComparer);
			
			visForward = new LinkedList<ComicVisibilityKeyframe>(visList);
			visReverse = new LinkedList<ComicVisibilityKeyframe>();
		}
		
		if (soundEffects == null || soundEffects.Length == 0)
		{
			sfxForward = new LinkedList<ComicAudioKeyframe>();
			sfxReverse = new LinkedList<ComicAudioKeyframe>();
		}
		else
		{
			List<ComicAudioKeyframe> sfxList = new List<ComicAudioKeyframe>(soundEffects);
			sfxList.Sort(sfxKeyframeComparer);
			
			sfxForward = new LinkedList<ComicAudioKeyframe>(sfxList);
			sfxReverse = new LinkedList<ComicAudioKeyframe>();
		}
		
		if (vibrations == null || vibrations.Length == 0)
		{
			vibForward = new LinkedList<ComicVibrationKeyframe>();
			vibReverse = new LinkedList<ComicVibrationKeyframe>();
		}
		else
		{
			List<ComicVibrationKeyframe> vibList = new List<ComicVibrationKeyframe>(vibrations);
			vibList.Sort(vibKeyframeComparer);
			
			vibForward = new LinkedList<ComicVibrationKeyframe>(vibList);
			vibReverse = new LinkedList<ComicVibrationKeyframe>();
		}
		
		timer = 0f;
		loopCount = 0;
	}
	
	public void Update()
	{
		// Keys drain from the front while their time is at most timer, so several can fire in one
		// frame: keys at 0.1 and 0.2 both fire when timer jumps from 0.05 to 0.25.
		timer += Time.deltaTime;
		
		if (forward.Count > 0)
		{
			LinkedListNode<ComicVisualKeyframe> next = forward.First;
			while (next != null && next.Value.time <= timer)
			{
				ComicVisualKeyframe key = next.Value;
				
				reverse.AddFirst(key);
				// The next node is read before RemoveFirst detaches the current node.
				next = next.Next;
				forward.RemoveFirst();
				
				key.subject.GetComponent<ComicElementTransform>().AnimateKeyframe(key.targetState, key.duration, key.interpolation);
			}
		}
		
		if (visForward.Count > 0)
		{
			LinkedListNode<ComicVisibilityKeyframe> next = visForward.First;
			while (next != null && next.Value.time <= timer)
			{
				ComicVisibilityKeyframe key = next.Value;
				
				visReverse.AddFirst(key);
				next = next.Next;
				visForward.RemoveFirst();
				
				key.subject.GetComponent<ComicElementVisibility>().FadeTo(key.visibility, key.duration);
			}
		}
		
		if (sfxForward.Count > 0)
		{
			LinkedListNode<ComicAudioKeyframe> next = sfxForward.First;
			while (next != null && next.Value.time <= timer)
			{
				ComicAudioKeyframe key = next.Value;
				
				sfxReverse.AddFirst(key);
				next = next.Next;
				sfxForward.RemoveFirst();
			}
		}
		
		if (vibForward.Count > 0)
		{
			LinkedListNode<ComicVibrationKeyframe> next = vibForward.First;
			while (next != null && next.Value.time <= timer)
			{
				ComicVibrationKeyframe key = next.Value;
				
				vibReverse.AddFirst(key);
				next = next.Next;
				vibForward.RemoveFirst();
			}
		}
		
		// This check runs after the keys fire, so a key timed exactly at duration still fires
		// before a loop reset.
		if (timer > duration)
		{
			if (looping)
			{
				if (loopCount < loopLimit)
				{
					loopCount++;
					// Reset leaves loopCount alone and drops any time beyond duration, because
					// timer restarts at zero.
					Reset();
				}
				else
				{
					State = ComicTimeSegmentState.Complete;
				}
			}
			else if (!blocking)
			{
				State = ComicTimeSegmentState.Complete;
			}
			else if (timer > duration + timeout)
			{
				State = ComicTimeSegmentState.Complete;
			}
		}
	}
	
	public void Reset()
	{
		// The null checks let Reset run before Awake has built the lists; State and loopCount are
		// not touched.
		if (reverse != null)
		{
			foreach (ComicVisualKeyframe key in reverse)
			{
				forward.AddFirst(key);
			}
			reverse.Clear();
		}
		
		if (visReverse != null)
		{
			foreach (ComicVisibilityKeyframe key in visReverse)
			{
				visForward.AddFirst(key);
			}
			visReverse.Clear();
		}
		
		if (sfxReverse != null)
		{
			foreach (ComicAudioKeyframe key in sfxReverse)
			{
				sfxForward.AddFirst(key);
			}
			sfxReverse.Clear();
		}
		
		if (vibReverse != null)
		{
			foreach (ComicVibrationKeyframe key in vibReverse)
			{
				vibForward.AddFirst(key);
			}
			vibReverse.Clear();
		}

		timer = 0.0f;
	}
	
	public void Unblock()
	{
		// Ends a blocking segment at once, even before its duration or timeout has passed.
		if (blocking)
		{
			State = ComicTimeSegmentState.Complete;
		}
	}
}
