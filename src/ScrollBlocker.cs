/*
 * Forwards pointer, drag, move, submit, cancel, menu and pause events that reach this UI object to
 * ScrollController.Current. Clicks and the start and end of drags also reselect this object, so
 * later keyboard or controller navigation keeps arriving here.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollBlocker : MonoBehaviour, IPointerClickHandler, IMoveHandler, ISubmitHandler, ICancelHandler, IDragHandler, IBeginDragHandler, IEndDragHandler, IPauseButtonHandler, IMenuButtonHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		// Passing null makes HandleClick act on the view that holds the controller's current front
		// model.
		ScrollController.Current.HandleClick(null);
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(this.gameObject);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		ScrollController.Current.HandleBeginDrag(eventData);
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(this.gameObject);
	}

	public void OnDrag(PointerEventData eventData)
	{
		ScrollController.Current.HandleDrag(eventData);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		ScrollController.Current.HandleEndDrag(eventData);
		UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(this.gameObject);
	}

	public void OnMove(AxisEventData eventData)
	{
		ScrollController.Current.HandleMove(eventData);
	}

	public void OnSubmit(BaseEventData eventData)
	{
		ScrollController.Current.HandleSubmit(eventData);
	}

	public void OnCancel(BaseEventData eventData)
	{
		ScrollController.Current.HandleCancel(eventData);
	}

	public void OnMenuButton(BaseEventData eventData)
	{
		ScrollController.Current.OnMenuButton(eventData);
	}

	public void OnPauseButton(BaseEventData eventData)
	{
		ScrollController.Current.OnPauseButton(eventData);
	}
}
