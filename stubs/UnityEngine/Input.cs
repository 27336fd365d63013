// Stand-in for Unity's Input (engine stand-in): answers what the host pressed or clicked in this frame; no touches.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Input {
		// Host hooks (not Unity's): buttons down this frame, the object clicked this frame; cleared at the end of the frame.
		internal static readonly HashSet<string> ButtonsDown = new HashSet<string>();
		internal static GameObject ClickTarget;
		internal static void ClearFrame () { ButtonsDown.Clear(); ClickTarget = null; }

		public static bool GetButtonDown (string buttonName) { return ButtonsDown.Contains(buttonName); }
		public static bool GetMouseButtonUp (int button) { return button == 0 && (object)ClickTarget != null; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch (int index) { return new Touch(); }
	}
}
