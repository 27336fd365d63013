// Stand-in for Unity's yield instructions (engine stand-in): YieldInstruction, Coroutine, WaitForSeconds, AsyncOperation, ResourceRequest.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal int waitFrame;
		internal double waitUntil = -1;
		internal Coroutine waitFor;
		internal AsyncOperation waitOp;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction {
		internal int doneFrame;
		/// <summary>
		/// Completes by frame count, not when a load finishes as in Unity.
		/// </summary>
		public bool isDone { get { return Engine.frame >= doneFrame; } }
	}

	public class ResourceRequest : AsyncOperation {
		internal Object loaded;
		public Object asset { get { return loaded; } }
	}
}
