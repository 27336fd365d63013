// Stand-in for Unity's GameObject (engine stand-in): hierarchy node holding components, active state, component lookup.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool active;
		readonly RectTransform _transform;

		public GameObject (string name) : this(name, true) { }

		internal GameObject (string name, bool active) {
			this.name = name;
			this.active = active;
			// Every object here gets a RectTransform; in Unity a new GameObject has a plain
			// Transform unless a UI component asks for a RectTransform.
			_transform = new RectTransform();
			_transform.gameObject = this;
			components.Add(_transform);
			Engine.gameObjects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (active == value) return;
			active = value;
			Engine.SyncTree(this);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (Type componentType) {
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(componentType, true);
			Engine.Attach(this, c);
			if (c is MonoBehaviour mb) Engine.Sync(mb);
			return c;
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) if (!c.destroyed && c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T> () {
			var list = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T> () {
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in _transform.children) {
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive) {
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T> (List<T> list, bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
			foreach (Transform child in _transform.children) child.gameObject.Collect(list, includeInactive);
		}
	}
}
