using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The standalone module plus the game's own buttons: Menu, Pause, Inspect and EndTurn go to
/// the selected object's IMenuButtonHandler, IPauseButtonHandler, IInspectButtonHandler and
/// IEndTurnButtonHandler. Like a pointer event, a button bubbles up to the first parent that
/// handles it, e.g. Map handles Menu while one of its locations is selected. With nothing
/// selected, or no handler on the way up, the button does nothing.
/// </summary>
public class ShelterStandaloneInputModule : StandaloneInputModule {
	public override void Process () {
		base.Process ();

		GameObject selected = eventSystem.currentSelectedGameObject;
		if (selected == null) {
			return;
		}

		if (Input.GetButtonDown ("Menu")) {
			ExecuteEvents.ExecuteHierarchy<IMenuButtonHandler> (selected, new BaseEventData (eventSystem), (handler, data) => handler.OnMenuButton (data));
		}
		if (Input.GetButtonDown ("Pause")) {
			ExecuteEvents.ExecuteHierarchy<IPauseButtonHandler> (selected, new BaseEventData (eventSystem), (handler, data) => handler.OnPauseButton (data));
		}
		if (Input.GetButtonDown ("Inspect")) {
			ExecuteEvents.ExecuteHierarchy<IInspectButtonHandler> (selected, new BaseEventData (eventSystem), (handler, data) => handler.OnInspectButton (data));
		}
		if (Input.GetButtonDown ("EndTurn")) {
			ExecuteEvents.ExecuteHierarchy<IEndTurnButtonHandler> (selected, new BaseEventData (eventSystem), (handler, data) => handler.OnEndTurnButton (data));
		}
	}
}
