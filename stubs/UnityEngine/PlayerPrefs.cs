// Stand-in for Unity's PlayerPrefs (engine stand-in): int preferences kept in persistentDataPath/playerprefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public sealed class PlayerPrefs {
		static Dictionary<string, int> prefs;

		static string File_ { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null) {
					string f = File_;
					prefs = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(f)) : new Dictionary<string, int>();
				}
				return prefs;
			}
		}

		internal static void Reload () { prefs = null; }

		public static int GetInt (string key, int defaultValue) { return Prefs.TryGetValue(key, out int v) ? v : defaultValue; }

		/// <summary>
		/// This writes the file on every call, while Unity saves only on Save or on quit.
		/// </summary>
		public static void SetInt (string key, int value) { Prefs[key] = value; Save(); }

		public static void Save () { File.WriteAllText(File_, JsonSerializer.Serialize(Prefs)); }
	}
}
