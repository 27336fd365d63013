// Stand-in for Unity's Resources (engine stand-in): ScriptableObject assets read from Host.ResourcesRoot/<path>.json; art loads give blank placeholders.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public sealed class Resources {
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static T Load<T> (string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static ResourceRequest LoadAsync<T> (string path) where T : Object {
			return new ResourceRequest { loaded = Load(path, typeof(T)), doneFrame = Engine.frame + 1 };
		}

		internal static Object Load (string path, Type type) {
			if (string.IsNullOrEmpty(path)) return null;
			bool asset = typeof(ScriptableObject).IsAssignableFrom(type);
			string key = asset ? path : type.FullName + ":" + path;
			if (cache.TryGetValue(key, out var hit)) return hit;
			// Any path loaded as a non-asset type gives a fresh blank object here and never null,
			// while Unity returns null for a resource that does not exist.
			if (!asset) {
				var art = (Object)Activator.CreateInstance(type);
				art.name = path;
				return cache[key] = art;
			}
			string file = Path.Combine(Host.ResourcesRoot, path + ".json");
			if (!File.Exists(file)) return null;
			ScriptableObject so = ScriptableObject.CreateInstance(type);
			so.name = Path.GetFileName(path);
			cache[key] = so;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				Fill(so, doc.RootElement);
			return so;
		}

		// Sets the serialized fields (public, or [SerializeField]) of target from the matching keys of a JSON object.
		static void Fill (object target, JsonElement json) {
			for (Type t = target.GetType(); t != null && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (json.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(target, Convert(v, f.FieldType));
				}
		}

		static object Convert (JsonElement v, Type t) {
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
			if (t.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), t);
			if (typeof(Object).IsAssignableFrom(t)) return Load(v.GetString(), t);
			if (t.IsArray) {
				Type et = t.GetElementType();
				var a = Array.CreateInstance(et, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement e in v.EnumerateArray()) a.SetValue(Convert(e, et), i++);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var list = (IList)Activator.CreateInstance(t);
				Type et = t.GetGenericArguments()[0];
				foreach (JsonElement e in v.EnumerateArray()) list.Add(Convert(e, et));
				return list;
			}
			object o = Activator.CreateInstance(t, true);
			Fill(o, v);
			return o;
		}
	}
}
