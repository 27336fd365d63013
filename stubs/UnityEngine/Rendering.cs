// Stand-in for Unity's rendering, audio and screen types: Camera, Renderer, MeshRenderer, Material, Texture, Texture2D,
// Sprite, Canvas, CanvasGroup, Animator, Screen, QualitySettings, GUI, Gizmos, AudioSource, AudioClip, AudioSettings
// (engine stand-in). Plain values only: nothing is drawn and nothing is heard.
namespace UnityEngine {
	// Orthographic camera maths around transform.position (no rotation), over the screen part given by rect.
	public class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }
		public Vector3 ViewportToWorldPoint (Vector3 position) {
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (position.y - 0.5f) * 2f * orthographicSize, p.z + position.z);
		}
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Rect r = rect;
			float vx = (position.x - r.x * Screen.width) / (r.width * Screen.width);
			float vy = (position.y - r.y * Screen.height) / (r.height * Screen.height);
			return ViewportToWorldPoint(new Vector3(vx, vy, position.z));
		}
	}

	public class Renderer : Component {
		Material m_Material;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material material {
			get { if (m_Material == null) m_Material = new Material(); return m_Material; }
			set { m_Material = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object {
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Canvas : Behaviour {
		public int sortingOrder { get; set; }
	}

	public class CanvasGroup : Behaviour {
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	public class Animator : Behaviour {
		// Not Unity's: the last trigger set, so a host or test can see it.
		public string lastTrigger { get; private set; }
		public void SetTrigger (string name) { lastTrigger = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void PlayScheduled (double time) { isPlaying = true; }
	}

	public sealed class AudioSettings {
		public static double dspTime { get { return Time.unscaledTime; } }
	}

	public sealed class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static Resolution currentResolution { get { return new Resolution { width = 800, height = 480 }; } }
	}

	public sealed class QualitySettings : Object {
		public static int vSyncCount { get; set; } = 1;
	}

	public class GUI {
		public static Color color { get; set; } = Color.white;
		public static bool Button (Rect position, string text) { return false; }
	}

	public class Gizmos {
		public static void DrawLine (Vector3 from, Vector3 to) { }
	}
}
