// Stand-in for Unity's MonoBehaviour (engine stand-in): script base with messages found by reflection, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, onState;

		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine (string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine (string methodName, object value) {
			MethodInfo m = Messages.Find(GetType(), methodName);
			if (m == null) { Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r;
			try { r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { Engine.Report(e.InnerException); return null; }
			return Engine.StartCoroutine(this, r as IEnumerator, methodName);
		}

		public void StopCoroutine (string methodName) {
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.method == methodName) c.done = true;
		}

		public void StopAllCoroutines () { Engine.StopCoroutines(this); }

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time });
		}

		public void CancelInvoke () { Engine.invokes.RemoveAll(i => i.owner == this); }
	}

	// The message methods of a script class, looked up once per type.
	internal sealed class Messages {
		public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnLevelWasLoaded;
		static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

		public static Messages For (Type t) {
			if (cache.TryGetValue(t, out var m)) return m;
			return cache[t] = new Messages {
				Awake = Find(t, "Awake", 0), OnEnable = Find(t, "OnEnable", 0), Start = Find(t, "Start", 0),
				Update = Find(t, "Update", 0), LateUpdate = Find(t, "LateUpdate", 0), OnDisable = Find(t, "OnDisable", 0),
				OnDestroy = Find(t, "OnDestroy", 0), OnLevelWasLoaded = Find(t, "OnLevelWasLoaded", 1)
			};
		}

		// First method of that name (and parameter count, if given) on the class or its bases, any visibility.
		public static MethodInfo Find (Type t, string name, int args = -1) {
			for (Type b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (MethodInfo mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.ContainsGenericParameters && (args < 0 ? mi.GetParameters().Length <= 1 : mi.GetParameters().Length == args)) return mi;
			return null;
		}
	}
}
