using UnityEngine;

/// <summary>
/// A set of highlight objects, shown and hidden by index (the tutorials' glow constants).
/// </summary>
public class GlowGroup : MonoBehaviour {
	[SerializeField] GameObject[] glows;

	public void Show (int index) {
		glows[index].SetActive (true);
	}

	public void Hide (int index) {
		glows[index].SetActive (false);
	}

	public void HideAll () {
		foreach (GameObject glow in glows) {
			glow.SetActive (false);
		}
	}
}
