using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Touch input. It takes over only while the screen is touched; the stand-in player has no touch
/// screen, so it never runs and the standalone module handles input.
/// </summary>
public class ShelterTouchInputModule : PointerInputModule {
	public override bool ShouldActivateModule () {
		return base.ShouldActivateModule () && Input.touchCount > 0;
	}

	public override void Process () {
	}
}
