// Stand-in for Unity's Transform and RectTransform (engine stand-in): hierarchy and plain positions (no rotation/scale maths).
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Vector3 position {
			// Adds the parent's position without its rotation or scale, unlike Unity.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public void SetParent (Transform parent) { SetParent(parent, true); }

		public void SetParent (Transform parent, bool worldPositionStays) {
			if (parent == parentT) return;
			Vector3 world = position;
			Detach();
			if (parent != null) Attach(parent);
			if (worldPositionStays) position = world;
			Engine.SyncTree(gameObject);
		}

		public void Translate (float x, float y, float z) { localPosition = localPosition + new Vector3(x, y, z); }

		internal void Attach (Transform parent) { parentT = parent; parent.children.Add(this); }
		internal void Detach () { if (parentT != null) parentT.children.Remove(this); parentT = null; }

		internal virtual void CopyValues (Transform src) {
			localPosition = src.localPosition;
			localRotation = src.localRotation;
			localScale = src.localScale;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta { get; set; }
		public Vector2 offsetMin { get; set; }

		/// <summary>
		/// Centred on the origin and sized by sizeDelta alone. Anchors and pivot play no part,
		/// unlike Unity.
		/// </summary>
		public Rect rect { get { Vector2 s = sizeDelta; return new Rect(-s.x / 2f, -s.y / 2f, s.x, s.y); } }

		public void GetWorldCorners (Vector3[] fourCornersArray) {
			Vector3 p = position;
			float w = sizeDelta.x / 2f, h = sizeDelta.y / 2f;
			fourCornersArray[0] = new Vector3(p.x - w, p.y - h, p.z);
			fourCornersArray[1] = new Vector3(p.x - w, p.y + h, p.z);
			fourCornersArray[2] = new Vector3(p.x + w, p.y + h, p.z);
			fourCornersArray[3] = new Vector3(p.x + w, p.y - h, p.z);
		}

		internal override void CopyValues (Transform src) {
			base.CopyValues(src);
			if (src is RectTransform r) { sizeDelta = r.sizeDelta; offsetMin = r.offsetMin; }
		}
	}
}
