// Stand-in for Unity's UnityEngine.Events (engine stand-in): UnityAction delegates and UnityEvent / UnityEvent<T0>
// holding and invoking runtime listeners (no persistent, inspector-set listeners).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	[Serializable]
	public abstract class UnityEventBase {
		internal List<Delegate> m_Calls = new List<Delegate>();

		public void RemoveAllListeners () { m_Calls.Clear(); }

		// Not Unity's: for Instantiate. A new event of the same type; a listener whose target remapTarget maps to
		// another object is bound to that object instead (closures and static methods kept as they are).
		internal UnityEventBase CloneWith (Func<object, object> remapTarget) {
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (Delegate d in m_Calls) {
				object target = d.Target == null ? null : remapTarget(d.Target);
				copy.m_Calls.Add(target != null && !ReferenceEquals(target, d.Target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d);
			}
			return copy;
		}
		internal UnityEventBase CloneRemapped (Func<object, object> remap) { return CloneWith(remap); }

		internal void AddCall (Delegate d) { if (d != null) m_Calls.Add(d); }
		internal void RemoveCall (Delegate d) {
			int i = m_Calls.FindIndex(c => c.Equals(d));
			if (i >= 0) m_Calls.RemoveAt(i);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		public void AddListener (UnityAction call) { AddCall(call); }
		public void RemoveListener (UnityAction call) { RemoveCall(call); }
		public void Invoke () {
			foreach (Delegate d in m_Calls.ToArray()) ((UnityAction)d)();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase {
		public void AddListener (UnityAction<T0> call) { AddCall(call); }
		public void RemoveListener (UnityAction<T0> call) { RemoveCall(call); }
		public void Invoke (T0 arg0) {
			foreach (Delegate d in m_Calls.ToArray()) ((UnityAction<T0>)d)(arg0);
		}
	}
}
