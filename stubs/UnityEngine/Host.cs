// Host-facing API of the engine stand-in (not Unity's): what the player program and tests use to drive it.
// Also holds the stand-in's internal engine loop (frames, messages, coroutines, Destroy, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static float FrameTime = 1f / 30f;
		public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static Exception LastError;

		public static void RegisterScene (string name, Action build) {
			if (!Engine.scenes.ContainsKey(name)) Engine.sceneOrder.Add(name);
			Engine.scenes[name] = build;
		}

		public static bool HasScene (string name) { return name != null && Engine.scenes.ContainsKey(name); }

		public static void Start (string scene) {
			Application.LoadLevel(scene);
			Engine.ProcessDestroys();
			Engine.ProcessLoads();
			Engine.ProcessDestroys();
		}

		public static void Step () { Engine.Step(); }

		public static void Run (float seconds) {
			double end = Time.unscaledTime + seconds - 1e-6;
			while (Time.unscaledTime < end) Engine.Step();
		}

		public static void PressButton (string name) { Engine.pendingButtons.Add(name); }

		public static void Click (GameObject target) { Engine.pendingClick = target; }

		public static IEnumerable<GameObject> RootObjects {
			get { return Engine.gameObjects.Where(g => !g.destroyed && g.transform.parent == null).ToArray(); }
		}

		public static void Reset () {
			// OnDestroy first, so scripts clear their static singletons (e.g. Tutorial.Current) as an unload would.
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray()) if (mb.awoken && !mb.destroyed) Engine.Call(mb, Messages.For(mb.GetType()).OnDestroy);
			foreach (GameObject go in Engine.gameObjects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			Engine.gameObjects.Clear();
			Engine.behaviours.Clear();
			Engine.coroutines.Clear();
			Engine.invokes.Clear();
			Engine.destroyQueue.Clear();
			Engine.pendingLoads.Clear();
			Engine.pendingButtons.Clear();
			Engine.pendingClick = null;
			Input.ClearFrame();
			Time.timeScale = 1f;
			Time.time = 0;
			Time.unscaledTime = 0;
			Resources.cache.Clear();
			PlayerPrefs.Reload();
			Application.loadedLevelName = "";
			EventSystems.EventSystem.current = null;
			LastError = null;
		}
	}

	// The engine loop behind Host.
	internal static class Engine {
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		internal static readonly HashSet<string> pendingButtons = new HashSet<string>();
		internal static GameObject pendingClick;
		internal static int frame;

		internal sealed class Invocation { public MonoBehaviour owner; public string method; public double due; }

		internal static void Report (Exception e) {
			// Beyond logging, this stub keeps the error in Host.LastError; Unity only logs an
			// exception thrown by a script message and carries on.
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			Console.Error.WriteLine(e);
			Host.LastError = e;
		}

		internal static object Call (MonoBehaviour mb, MethodInfo m, object[] args = null) {
			if (m == null) return null;
			try { return m.Invoke(mb, args); }
			catch (Exception e) { Report(e); return null; }
		}

		internal static void Attach (GameObject go, Component c) {
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb) behaviours.Add(mb);
		}

		// Brings a script's Awake/OnEnable/OnDisable state in line with its object's active state and its enabled flag.
		internal static void Sync (MonoBehaviour mb) {
			if (mb.destroyed || mb.destroying) return;
			GameObject go = mb.gameObject;
			if (!mb.awoken) {
				if (!go.activeInHierarchy) return;
				mb.awoken = true;
				Call(mb, Messages.For(mb.GetType()).Awake);
				if (mb.destroyed || mb.destroying) return;
			}
			bool active = go.activeInHierarchy, want = active && mb.enabledFlag;
			if (want != mb.onState) {
				mb.onState = want;
				Messages msg = Messages.For(mb.GetType());
				Call(mb, want ? msg.OnEnable : msg.OnDisable);
			}
			if (!active) StopCoroutines(mb);
		}

		internal static void SyncTree (GameObject go) {
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) Sync(mb);
			foreach (Transform child in go.transform.children.ToArray()) SyncTree(child.gameObject);
		}

		static bool Live (MonoBehaviour mb) { return !mb.destroyed && mb.onState; }

		internal static void Step () {
			foreach (string b in pendingButtons) Input.ButtonsDown.Add(b);
			pendingButtons.Clear();
			Input.ClickTarget = pendingClick;
			pendingClick = null;

			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (!mb.started && Live(mb)) {
						mb.started = true;
						any = true;
						if (Call(mb, Messages.For(mb.GetType()).Start) is IEnumerator e) StartCoroutine(mb, e, "Start");
					}
			}
			// Update and LateUpdate run in the order the behaviours were attached; Unity's script
			// execution order settings have no counterpart here.
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Live(mb)) Call(mb, Messages.For(mb.GetType()).Update);

			foreach (Invocation i in invokes.ToArray()) {
				if (i.due > Time.time + 1e-6 || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, Messages.Find(i.owner.GetType(), i.method, 0));
			}
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);

			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Live(mb)) Call(mb, Messages.For(mb.GetType()).LateUpdate);

			ProcessDestroys();
			ProcessLoads();
			ProcessDestroys();
			gameObjects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			Input.ClearFrame();
			Time.time += Time.deltaTime;
			// Each step adds the fixed Host.FrameTime to unscaled time, whatever the wall clock
			// says; in Unity it follows real elapsed time.
			Time.unscaledTime += Host.FrameTime;
			frame++;
		}

		// Coroutines

		internal static Coroutine StartCoroutine (MonoBehaviour mb, IEnumerator routine, string method) {
			if (routine == null) return null;
			if (mb.destroyed || !mb.gameObject.activeInHierarchy) {
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, routine = routine, method = method };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool Ready (Coroutine c) {
			if (c.waitFor != null) return c.waitFor.done;
			if (c.waitOp != null) return c.waitOp.isDone;
			if (frame <= c.waitFrame) return false;
			return c.waitUntil < 0 || Time.time + 1e-6 >= c.waitUntil;
		}

		static void Advance (Coroutine c) {
			if (c.done) return;
			object y;
			try {
				if (!c.routine.MoveNext()) { Finish(c); return; }
				y = c.routine.Current;
			} catch (Exception e) { Report(e); Finish(c); return; }
			if (c.done) return;
			c.waitFor = null; c.waitOp = null; c.waitUntil = -1; c.waitFrame = frame;
			if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
			else if (y is AsyncOperation op) c.waitOp = op;
			else {
				Coroutine sub = y as Coroutine;
				if (y is IEnumerator ie) sub = StartCoroutine(c.owner, ie, null);
				if (sub != null && !sub.done) { c.waitFor = sub; sub.waiters.Add(c); }
			}
		}

		static void Finish (Coroutine c) {
			c.done = true;
			foreach (Coroutine w in c.waiters.ToArray())
				if (!w.done && w.waitFor == c && !w.owner.destroyed && w.owner.gameObject.activeInHierarchy) Advance(w);
		}

		internal static void StopCoroutines (MonoBehaviour mb) {
			foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
		}

		// Destroy

		internal static void Destroy (Object obj) {
			// A Transform is ignored here without a word, where Unity refuses to destroy it and
			// logs an error.
			if ((object)obj == null || obj.destroyed || obj.pendingDestroy || obj is Transform) return;
			obj.pendingDestroy = true;
			destroyQueue.Add(obj);
		}

		internal static void ProcessDestroys () {
			while (destroyQueue.Count > 0) {
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		static void DestroyNow (Object o) {
			if (o.destroyed) return;
			if (o is GameObject go) { DestroyTree(go); go.transform.Detach(); }
			else if (o is Component c) { DestroyComponent(c); c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}

		static void DestroyTree (GameObject go) {
			go.destroying = true;
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
		}

		static void DestroyComponent (Component c) {
			if (c.destroyed) return;
			c.destroying = true;
			if (c is MonoBehaviour mb) {
				Messages msg = Messages.For(mb.GetType());
				if (mb.onState) { mb.onState = false; Call(mb, msg.OnDisable); }
				if (mb.awoken) Call(mb, msg.OnDestroy);
				StopCoroutines(mb);
				invokes.RemoveAll(i => i.owner == mb);
			}
			c.destroyed = true;
		}

		// Scenes

		internal static void ProcessLoads () {
			var loads = pendingLoads.ToArray();
			pendingLoads.Clear();
			foreach (var load in loads) {
				if (!load.Value)
					foreach (GameObject root in Host.RootObjects.Reverse()) if (!root.keepOnLoad) DestroyNow(root);
				try { scenes[load.Key](); } catch (Exception e) { Report(e); }
				if (load.Value) continue;
				Application.loadedLevelName = load.Key;
				var args = new object[] { sceneOrder.IndexOf(load.Key) };
				foreach (MonoBehaviour mb in behaviours.ToArray()) if (Live(mb)) Call(mb, Messages.For(mb.GetType()).OnLevelWasLoaded, args);
			}
			// A load asked for while a scene loads (e.g. an additive one in Awake) completes with it, before any Update.
			if (pendingLoads.Count > 0) ProcessLoads();
		}
	}
}
