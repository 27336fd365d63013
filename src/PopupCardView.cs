/*
 * Animates the single popup card in and out. ResetView parks the card at the idle pose shifted by
 * the full offsets. LateUpdate then moves scrollProgress from 1 down to 0 while scrolling on, and
 * from 0 back up to 1 while scrolling off, placing the card along PopupController.Current's
 * curves. The skip flag, which the controller sets, moves the card from Idle, or from the end of
 * scrolling on, into scrolling off. When scrolling off reaches 1, the view calls
 * PopupController.Current.Hide, and Hide resets the view again.
 */
using UnityEngine;

public class PopupCardView : CardView
{
	public enum ScrollState
	{
		ScrollingOn,
		Idle,
		ScrollingOff
	}

	public ScrollState currentState;
	public float scrollProgress;
	public bool skip;

	private float oldProgress;

	public void ResetView()
	{
		Vector3 position = PopupController.Current.idlePosition;
		Vector3 rotation = PopupController.Current.idleRotation;

		position.x -= PopupController.Current.offsetX;
		position.z -= PopupController.Current.offsetZ;
		rotation.y -= PopupController.Current.offsetRotation;

		gameObject.transform.localPosition = position;
		gameObject.transform.localRotation = Quaternion.Euler(rotation);

		currentState = ScrollState.ScrollingOn;
		scrollProgress = 1;
		skip = false;
	}

	private void LateUpdate()
	{
		if (currentState == ScrollState.ScrollingOn)
		{
			// With duration 1 at 60 frames a second, progress drops by about 0.0167 each frame.
			// The clamp lets it land on exactly 0, so the equality test below can succeed.
			scrollProgress -= Time.deltaTime / PopupController.Current.duration;
			scrollProgress = Mathf.Clamp(scrollProgress, 0, 1);
		}

		if (currentState == ScrollState.ScrollingOff)
		{
			scrollProgress += Time.deltaTime / PopupController.Current.duration;
			scrollProgress = Mathf.Clamp(scrollProgress, 0, 1);
		}

		switch (currentState)
		{
		case ScrollState.Idle:
			if (skip)
			{
				currentState = ScrollState.ScrollingOff;
			}
			break;

		case ScrollState.ScrollingOn:
			// On arrival the card snaps to the exact idle pose and full opaque white, because the
			// curve branch below only approximates the end pose.
			if (scrollProgress == 0)
			{
				if (skip)
				{
					currentState = ScrollState.ScrollingOff;
				}
				else
				{
					currentState = ScrollState.Idle;
				}

				gameObject.transform.localPosition = PopupController.Current.idlePosition;
				gameObject.transform.localRotation = Quaternion.Euler(PopupController.Current.idleRotation);
				meshRenderer.material.color = Color.white;
			}
			else
			{
				Vector3 position = PopupController.Current.idlePosition;
				float value = PopupController.Current.positionCurve.Evaluate(scrollProgress);
				position.x -= value * PopupController.Current.offsetX;
				position.z -= value * PopupController.Current.offsetZ;
				gameObject.transform.localPosition = position;

				Vector3 rotation = PopupController.Current.idleRotation;
				float angle = PopupController.Current.rotationCurve.Evaluate(scrollProgress);
				rotation.y -= angle * PopupController.Current.offsetRotation;
				gameObject.transform.localRotation = Quaternion.Euler(rotation);

				// Update alpha
				SetAlpha(PopupController.Current.alphaCurve.Evaluate(1 - scrollProgress));
			}
			break;

		case ScrollState.ScrollingOff:
			// Hide calls ResetView, which puts the state back to ScrollingOn at progress 1 with
			// skip cleared, ready for the next card.
			if (scrollProgress == 1)
			{
				PopupController.Current.Hide();
			}
			else
			{
				Vector3 position = PopupController.Current.idlePosition;
				float value = PopupController.Current.positionCurve.Evaluate(scrollProgress);
				// Here x is added rather than subtracted, and rotation below likewise. The card
				// therefore leaves on the opposite side in x and yaw from where it entered, while
				// z is pushed back the same way in both directions.
				position.x += value * PopupController.Current.offsetX;
				position.z -= value * PopupController.Current.offsetZ;
				gameObject.transform.localPosition = position;

				Vector3 rotation = PopupController.Current.idleRotation;
				float angle = PopupController.Current.rotationCurve.Evaluate(scrollProgress);
				rotation.y += angle * PopupController.Current.offsetRotation;
				gameObject.transform.localRotation = Quaternion.Euler(rotation);

				// Update alpha
				SetAlpha(PopupController.Current.alphaCurve.Evaluate(1 - scrollProgress));
			}
			break;
		}
	}
}
