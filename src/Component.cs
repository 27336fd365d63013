/*
 * Declares custom Unity event-system handler interfaces, a change-notification delegate and two
 * layout enums. Because each interface extends IEventSystemHandler, components can receive these
 * events through ExecuteEvents.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Listeners receive both the previous and the new value, so they can react to the transition
/// itself.
/// </summary>
public delegate void PropertyChangeHandler<T>(T oldValue, T newValue);

public interface ILongClickHandler : IEventSystemHandler
{
	void OnLongClick(PointerEventData eventData);
}

public interface IDoubleClickHandler : IEventSystemHandler
{
	void OnDoubleClick(PointerEventData eventData);
}

public interface IPinchHandler : IEventSystemHandler
{
	void OnPinch(PointerEventData eventData);
}

public interface IPinchCompleteHandler : IEventSystemHandler
{
	void OnPinchComplete(PointerEventData eventData);
}

/// <summary>
/// This handler and the button handlers below take BaseEventData, so they carry no pointer
/// position.
/// </summary>
public interface IQuickZoomHandler : IEventSystemHandler
{
	void OnQuickZoom(BaseEventData eventData);
}

public interface IMenuButtonHandler : IEventSystemHandler
{
	void OnMenuButton(BaseEventData eventData);
}

public interface IPauseButtonHandler : IEventSystemHandler
{
	void OnPauseButton(BaseEventData eventData);
}

public interface IInspectButtonHandler : IEventSystemHandler
{
	void OnInspectButton(BaseEventData eventData);
}

public interface IEndTurnButtonHandler : IEventSystemHandler
{
	void OnEndTurnButton(BaseEventData eventData);
}

/// <summary>
/// The nine values form a three-by-three grid, listed row by row from the top.
/// </summary>
public enum ScreenPosition
{
	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight,
}

public enum GlowHandle
{
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight,
}
