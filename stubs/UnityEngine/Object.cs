// Stand-in for Unity's UnityEngine.Object (engine stand-in): names, fake-null after Destroy, Destroy, DontDestroyOnLoad, Instantiate (cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine {
	public class Object {
		string _name = "";
		internal bool destroyed, pendingDestroy, destroying;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Dead (Object o) { return (object)o == null || o.destroyed; }
		public static bool operator == (Object x, Object y) { bool a = Dead(x), b = Dead(y); return a || b ? a && b : ReferenceEquals(x, y); }
		public static bool operator != (Object x, Object y) { return !(x == y); }
		public static implicit operator bool (Object o) { return !Dead(o); }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode () { return RuntimeHelpers.GetHashCode(this); }
		public override string ToString () { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy (Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.keepOnLoad = true;
		}

		public static T Instantiate<T> (T original) where T : Object { return (T)Clone(original, null, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		// Clones a GameObject (or a Component's GameObject) with children and components, remapping inner references; then wakes it.
		static Object Clone (Object original, Vector3? position, Quaternion? rotation) {
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) {
				Object copy = original is ScriptableObject ? ScriptableObject.CreateInstance(original.GetType()) : (Object)Activator.CreateInstance(original.GetType(), true);
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(src, null, map, pairs);
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			root.name = src.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.localRotation = rotation.Value;
			Engine.SyncTree(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree (GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs) {
			var go = new GameObject(src.name, src.activeSelf);
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyValues(src.transform);
			if (parent != null) go.transform.Attach(parent);
			foreach (Component c in src.components.ToArray()) {
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				Engine.Attach(go, n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// All instance fields of t and its bases, except the stand-in's own bookkeeping in the core base types.
		static FieldInfo[] Fields (Type t) {
			if (fieldCache.TryGetValue(t, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType) {
				if (coreTypes.Contains(b)) continue;
				list.AddRange(b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			}
			return fieldCache[t] = list.ToArray();
		}

		static void CopyFields (object src, object dst, Dictionary<object, object> map) {
			// Every instance field is copied here, private and [NonSerialized] ones included,
			// whereas Unity's Instantiate copies only serialized fields and leaves the rest at
			// their initial values.
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Remap(f.GetValue(src), map));
			if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
		}

		static readonly Dictionary<Type, bool> deepStruct = new Dictionary<Type, bool>();

		static object Remap (object v, Dictionary<object, object> map) {
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || v is decimal) return v;
			if (t.IsValueType) {
				if (!deepStruct.TryGetValue(t, out bool deep)) {
					deep = false;
					foreach (FieldInfo f in Fields(t)) { Type ft = f.FieldType; if (!(ft.IsPrimitive || ft.IsEnum)) deep = true; }
					deepStruct[t] = deep;
				}
				if (deep) foreach (FieldInfo f in Fields(t)) f.SetValue(v, Remap(f.GetValue(v), map));
				return v;
			}
			// A plain object reached twice maps to one copy, so references shared in the original
			// stay shared in the clone, whereas Unity's serialization copies such objects
			// separately for each field.
			if (map.TryGetValue(v, out var done)) return done;
			if (v is UnityEventBase e) {
				var ne = e.CloneWith(x => x is Object xo && map.TryGetValue(xo, out var xn) ? xn : x);
				map[v] = ne;
				return ne;
			}
			if (v is Array a) {
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object x in (IList)v) nl.Add(Remap(x, map));
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false)) {
				object nc = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = nc;
				CopyFields(v, nc, map);
				return nc;
			}
			// Other reference values, such as dictionaries or classes without [Serializable], are
			// shared between original and clone here, whereas Unity does not copy such fields at
			// all.
			return v;
		}
	}
}
