/*
 * Collects updates that Observable subjects post, without acting on them at once. UpdateDictionary
 * creates, on first use, one SubjectUpdateState per subject. That state holds a one-shot generic
 * flag and a queue of distinct string and object messages. Nothing here drains the queues: derived
 * classes reach the protected Updates and the type-keyed UpdateHandlers map, checking
 * UpdatesPending, reading each subject's state and calling Reset.
 */
using System.Collections.Generic;
using System.Linq;

public class LazyObserver
{
	protected delegate void UpdateHandler<T>(T message);

	/// <summary>
	/// Two FIFO lists, one for strings and one for objects. Enqueue skips a message already
	/// present, found by a linear Contains scan that uses Equals.
	/// </summary>
	protected class SubjectUpdateQueue
	{
		private LinkedList<string> _updates = new LinkedList<string>();
		private LinkedList<object> _objects = new LinkedList<object>();

		public void Enqueue(string message)
		{
			if (!_updates.Contains(message))
			{
				_updates.AddLast(message);
			}
		}

		/// <summary>
		/// Value types are boxed here, and equal boxed values still count as duplicates because
		/// Contains compares with Equals.
		/// </summary>
		public void Enqueue<T>(T message)
		{
			if (!_objects.Contains(message))
			{
				_objects.AddLast(message);
			}
		}

		/// <summary>
		/// On an empty list First is null, so this and the Peek methods throw; check Count, Strings
		/// or Objects first.
		/// </summary>
		public string DeQueueString()
		{
			string result = _updates.First.Value;
			_updates.RemoveFirst();
			return result;
		}

		public object DeQueueObject()
		{
			object result = _objects.First.Value;
			_objects.RemoveFirst();
			return result;
		}

		public string PeekString()
		{
			return _updates.First.Value;
		}

		public object PeekObject()
		{
			return _objects.First.Value;
		}

		public bool Contains(string message)
		{
			return _updates.Contains(message);
		}

		/// <summary>
		/// A string argument typed as string binds to Contains(string) and searches only the string
		/// list.
		/// </summary>
		public bool Contains(object o)
		{
			return _objects.Contains(o);
		}

		public string[] Strings {
			get {
				return _updates.ToArray();
			}
		}

		public object[] Objects {
			get {
				return _objects.ToArray();
			}
		}

		public void Clear()
		{
			_updates.Clear();
			_objects.Clear();
		}

		public int Count
		{
			get {
				return _updates.Count + _objects.Count;
			}
		}
	}

	protected class SubjectUpdateState
	{
		private bool _generic = false;
		private SubjectUpdateQueue _messages = new SubjectUpdateQueue();

		public SubjectUpdateQueue Messages
		{
			get {
				return _messages;
			}
		}

		public bool Generic
		{
			// Reading clears the flag, so each generic update is reported true exactly once;
			// evaluating it just to test it consumes it.
			get {
				if (_generic)
				{
					_generic = false;
					return true;
				}
				return false;
			}
		}

		public void Reset()
		{
			_messages.Clear();
			_generic = false;
		}

		public void PostGenericUpdate()
		{
			_generic = true;
		}

		public bool UpdatesPending
		{
			get {
				// Unlike Generic, this leaves the flag set.
				return _generic || (_messages.Count > 0);
			}
		}
	}

	protected class UpdateDictionary
	{
		private Dictionary<Observable, SubjectUpdateState> _updates = new Dictionary<Observable, SubjectUpdateState>();

		public bool UpdatesPending
		{
			get {
				foreach (SubjectUpdateState state in _updates.Values)
				{
					if (state.UpdatesPending)
					{
						return true;
					}
				}
				return false;
			}
		}

		public void Reset()
		{
			// Subjects stay registered with emptied states; DropSubject is what forgets one.
			foreach (SubjectUpdateState state in _updates.Values)
			{
				state.Reset();
			}
		}

		public SubjectUpdateState this[Observable subject]
		{
			get {
				SubjectUpdateState state;
				// Any read adds the subject, so even a lookup registers it with an empty state.
				if (!_updates.TryGetValue(subject, out state))
				{
					state = new SubjectUpdateState();
					_updates.Add(subject, state);
				}
				return state;
			}
		}

		public Observable[] Subjects
		{
			get {
				return _updates.Keys.ToArray();
			}
		}

		public void DropSubject(Observable subject)
		{
			_updates.Remove(subject);
		}
	}

	protected Dictionary<System.Type, System.Delegate> UpdateHandlers = new Dictionary<System.Type, System.Delegate>();

	protected UpdateDictionary Updates = new UpdateDictionary();

	public LazyObserver()
	{}

	public void PostUpdate(Observable subject, string message)
	{
		// An empty message becomes a generic update instead of being queued.
		if (message == string.Empty)
		{
			Updates[subject].PostGenericUpdate();
		}
		else
		{
			Updates[subject].Messages.Enqueue(message);
		}
	}

	public void PostUpdate(Observable subject)
	{
		Updates[subject].PostGenericUpdate();
	}

	public void PostUpdate<T>(Observable subject, T parameter)
	{
		// Inside this generic method Enqueue<T> is chosen, so even a string posted through here
		// goes to the object list.
		Updates[subject].Messages.Enqueue(parameter);
	}

	public void DropSubject(Observable subject)
	{
		Updates.DropSubject(subject);
	}
}
