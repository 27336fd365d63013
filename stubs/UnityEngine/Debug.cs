// Stand-in for Unity's Debug (engine stand-in): the log goes to stderr.
using System;

namespace UnityEngine {
	public sealed class Debug {
		public static void Log (object message) { Console.Error.WriteLine(message); }
		public static void LogWarning (object message) { Console.Error.WriteLine(message); }
		public static void LogError (object message) { Console.Error.WriteLine(message); }
	}
}
