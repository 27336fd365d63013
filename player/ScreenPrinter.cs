using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The screen as text: every active object that shows a Text or can be clicked, one a line, with
/// its path and text; the selected object is marked with "> ".
/// </summary>
public static class ScreenPrinter {
	public static string Print () {
		StringBuilder sb = new StringBuilder();
		sb.Append("== ").Append(Application.loadedLevelName).Append(" ==\n");
		GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
		foreach (GameObject go in Objects()) {
			string text = Shown(go);
			bool clickable = Clickable(go);
			if (clickable && text == null) {
				Text child = go.GetComponentInChildren<Text>();
				if (child != null && Visible(child)) text = child.text;
			}
			if (text == null && !clickable && go != selected) continue;
			sb.Append(go == selected ? "> " : "  ").Append(Path(go));
			if (!string.IsNullOrEmpty(text)) sb.Append(": ").Append(text.Replace("\n", " "));
			if (go.GetComponent<Toggle>() is Toggle toggle) sb.Append(toggle.isOn ? " [on]" : " [off]");
			if (go.GetComponent<Slider>() is Slider slider) sb.Append(" [").Append(slider.value).Append(']');
			if (go.GetComponent<Button>() != null && go.GetComponent<Image>() is Image image && image.sprite != null) sb.Append(" [").Append(image.sprite.name).Append(']');
			sb.Append('\n');
		}
		return sb.ToString();
	}

	/// <summary>Every active object, roots in creation order, children depth-first.</summary>
	public static IEnumerable<GameObject> Objects () {
		List<GameObject> result = new List<GameObject>();
		foreach (GameObject root in new List<GameObject>(Host.RootObjects)) Collect(root.transform, result);
		return result;
	}

	/// <summary>The active object at that path (names joined by '/'), or null.</summary>
	public static GameObject Find (string path) {
		foreach (GameObject go in Objects()) {
			if (Path(go) == path) return go;
		}
		return null;
	}

	public static string Path (GameObject go) {
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}

	static void Collect (Transform t, List<GameObject> result) {
		if (!t.gameObject.activeInHierarchy || Hidden(t)) return;
		result.Add(t.gameObject);
		for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), result);
	}

	/// <summary>A canvas group faded fully out hides what it holds.</summary>
	static bool Hidden (Transform t) {
		CanvasGroup group = t.gameObject.GetComponent<CanvasGroup>();
		return group != null && group.enabled && group.alpha == 0;
	}

	static string Shown (GameObject go) {
		Text t = go.GetComponent<Text>();
		return t != null && Visible(t) ? t.text : null;
	}

	static bool Visible (Text t) {
		return t.enabled && t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text) && t.color.a > 0;
	}

	/// <summary>An interactable Selectable, or another enabled click/submit handler or EventTrigger.</summary>
	public static bool Clickable (GameObject go) {
		foreach (Component c in go.GetComponents<Component>()) {
			if (c is Selectable s) {
				if (s.enabled && s.IsInteractable()) return true;
			}
			else if (c is IPointerClickHandler || c is ISubmitHandler) {
				if (!(c is Behaviour b) || b.enabled) return true;
			}
		}
		return false;
	}
}
