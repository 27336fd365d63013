using UnityEngine;

/// <summary>
/// Draws attention to an element by pulsing its scale. Pulse starts it, Stop puts the scale back.
/// </summary>
public class PulseScaler : MonoBehaviour {
	[SerializeField] float amplitude = 0.1f;
	[SerializeField] float period = 1f;

	bool pulsing;
	float timer;
	Vector3 baseScale;

	public void Pulse () {
		if (!pulsing) {
			pulsing = true;
			timer = 0;
			baseScale = transform.localScale;
		}
	}

	public void Stop () {
		if (pulsing) {
			pulsing = false;
			transform.localScale = baseScale;
		}
	}

	void Update () {
		if (pulsing) {
			// Unscaled, so the pulse goes on while a dialog pauses the game.
			timer += Time.unscaledDeltaTime;
			float wave = Mathf.Abs (Mathf.Lerp (-1f, 1f, (timer / period) % 1f));
			transform.localScale = baseScale * (1f + amplitude * (1f - wave));
		}
	}
}
