// Stand-in for Unity's Application and RuntimePlatform (engine stand-in): scene loading by registered builders, data path.
using System;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public sealed class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Fixed in this stub; Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static string persistentDataPath {
			get {
				string p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-player");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static void LoadLevel (string name) { Queue(name, false); }

		public static void LoadLevelAdditive (string name) { Queue(name, true); }

		static void Queue (string name, bool additive) {
			if (!Host.HasScene(name)) { Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded"); return; }
			Engine.pendingLoads.Add(new System.Collections.Generic.KeyValuePair<string, bool>(name, additive));
		}

		/// <summary>
		/// Saves nothing here, unlike Unity, which writes a screenshot file.
		/// </summary>
		public static void CaptureScreenshot (string filename, int superSize) { }
	}
}
