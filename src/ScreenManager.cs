/*
 * Polls Screen.currentResolution each frame and raises onResolutionChange when width or height
 * differs from the last value; Awake seeds that value, and a change of refresh rate alone raises
 * nothing.
 */
using UnityEngine;

/// <summary>
/// Reports a change of screen resolution to its listeners.
/// </summary>
public class ScreenManager : MonoBehaviour {
	public delegate void ResolutionChangeHandler (Resolution resolution);

	public event ResolutionChangeHandler onResolutionChange;

	Resolution resolution;

	void Awake () {
		resolution = Screen.currentResolution;
	}

	void Update () {
		Resolution current = Screen.currentResolution;
		if (current.width != resolution.width || current.height != resolution.height) {
			resolution = current;
			if (onResolutionChange != null) {
				onResolutionChange (current);
			}
		}
	}
}
