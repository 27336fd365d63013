/*
 * One of the pooled card views animated by DrawController during a draw. Each frame it adds its
 * own scroll offset to the controller's shared scroll progress and clamps the result to 0..1. It
 * then maps that value through the controller's curves to a position, rotation and alpha measured
 * from the idle pose.
 */
using UnityEngine;

public class DrawCardView : CardView
{
	public float LocalProgress
	{
		get;
		private set;
	}
	public float ScrollOffset
	{
		get;
		set;
	}

	public int ModelIndex
	{
		get;
		set;
	}

	[HideInInspector]
	public int index;

	private float oldProgress;
	private float oldOffset;

	public void ResetView()
	{
		Vector3 position = DrawController.Current.idlePosition;
		Vector3 rotation = DrawController.Current.idleRotation;

		position.x -= DrawController.Current.offsetX;
		position.z -= DrawController.Current.offsetZ;
		// Subtracting the full offsets matches a curve coefficient of 1, the pose a view is given
		// before any progress applies.
		rotation.y -= DrawController.Current.offsetRotation;

		gameObject.transform.localPosition = position;
		gameObject.transform.localRotation = Quaternion.Euler(rotation);
		LocalProgress = 0f;
	}

	void LateUpdate()
	{
		DrawController dc = DrawController.Current;

		// Calculate our transform
		LocalProgress = dc.ScrollProgress + ScrollOffset;
		float progress = Mathf.Clamp(LocalProgress, 0f, 1f);
		// Transform work is skipped when neither the clamped progress nor the offset has changed
		// since the last frame. The offset is checked because the controller reassigns it when the
		// view gets a new model.
		if (progress != oldProgress || ScrollOffset != oldOffset)
		{
			Vector3 pos = dc.idlePosition;
			Vector3 rot = dc.idleRotation;
			// The curves are sampled at 1 - progress, so at progress 0 their value at 1 scales the
			// full offsets.
			float positionCoefficient = dc.positionCurve.Evaluate(1f - progress);
			float rotationCoefficient = dc.rotationCurve.Evaluate(1f - progress);

			// Apply transform
			pos.x -= positionCoefficient * dc.offsetX;
			rot.y -= rotationCoefficient * dc.offsetRotation;
			pos.z -= positionCoefficient * dc.offsetZ;
			gameObject.transform.localPosition = pos;
			gameObject.transform.localRotation = Quaternion.Euler(rot);

			SetAlpha(dc.alphaCurve.Evaluate(progress));
		}

		oldProgress = progress;
		oldOffset = ScrollOffset;
	}

	public int SortingOrder
	{
		get
		{
			return meshRenderer.sortingOrder;
		}
		set
		{
			meshRenderer.sortingOrder = value;
			// The canvas sits one above the mesh so its UI draws over the card, and the controller
			// spaces orders 10 apart per model.
			canvas.sortingOrder = value + 1;
		}
	}
}
