// Stand-in for Unity's Time (engine stand-in): fixed-length frames set by Host.FrameTime.
namespace UnityEngine {
	public sealed class Time {
		public static float deltaTime { get { return Host.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return Host.FrameTime; } }
		public static float timeScale { get; set; } = 1f;
		internal static double time, unscaledTime;
	}
}
