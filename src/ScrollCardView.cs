/*
 * One of the pooled views in the scroll carousel. Its place on the arc is the controller's shared
 * ScrollProgress plus this view's ScrollOffset. LateUpdate clamps that sum to [0,1] and folds it
 * around 0.5, so 0.5 gives the idle centre pose and both ends are pushed out by the offsets. It
 * also fades alpha with distance from the centre. Model and selectability changes adjust baseAlpha
 * and baseColour, and a model change resets the cached values so the pose is redrawn.
 */
using UnityEngine;

public class ScrollCardView : CardView
{
	// View parameters
	[HideInInspector]
	public int index;

	private float baseAlpha = 1;
	private Color baseColour = Color.white;

	public float LocalProgress { get; private set; }

	public float ScrollOffset { get; set; }

	public int ModelIndex { get; set; }

	protected override void ResetNavigationLinks()
	{
		base.ResetNavigationLinks();
		// Neighbours wrap around the ring of views through GetCardView, so with five views the
		// left link of index 0 is view 4.
		LinkedViews[(int)LinkDirection.Left] = ScrollController.Current.GetCardView(index - 1);
		LinkedViews[(int)LinkDirection.Right] = ScrollController.Current.GetCardView(index + 1);
	}

	public void ResetView()
	{
		Vector3 position = ScrollController.Current.idlePosition;
		Vector3 rotation = ScrollController.Current.idleRotation;

		position.x -= ScrollController.Current.offsetX;
		position.z -= ScrollController.Current.offsetZ;
		rotation.y -= ScrollController.Current.offsetRotation;

		gameObject.transform.localPosition = position;
		gameObject.transform.localRotation = Quaternion.Euler(rotation);

		LocalProgress = 0;
	}

	private float oldProgress = -1;
	private float oldOffset = -1;

	private void LateUpdate()
	{
		ScrollController controller = ScrollController.Current;

		LocalProgress = controller.ScrollProgress + ScrollOffset;
		float value = Mathf.Clamp(LocalProgress, 0, 1);

		// The view redraws only when the clamped progress or the offset has changed. The -1
		// starting values force a draw on the first frame and after a model switch.
		if (value != oldProgress || ScrollOffset != oldOffset)
		{
			Vector3 position = controller.idlePosition;
			Vector3 rotation = controller.idleRotation;

			// dif is 0 at the centre and 1 at either end. For example, value 0.25 gives |0.5 - 1|
			// = 0.5.
			float dif = Mathf.Abs(value * 2 - 1);

			float curve = controller.positionCurve.Evaluate(dif);
			float angle = controller.rotationCurve.Evaluate(dif);

			// Past the centre the card shifts and turns the positive way; before it, the negative
			// way. Depth in z is pushed back the same on both sides.
			if (value > 0.5f)
			{
				position.x += curve * controller.offsetX;
				rotation.y += angle * controller.offsetRotation;
			}
			else
			{
				position.x -= curve * controller.offsetX;
				rotation.y -= angle * controller.offsetRotation;
			}

			position.z -= curve * controller.offsetZ;

			gameObject.transform.localPosition = position;
			gameObject.transform.localRotation = Quaternion.Euler(rotation);

			// Update alpha
			SetAlpha(ScrollController.Current.alphaCurve.Evaluate(1 - dif) * baseAlpha, baseColour);
		}

		oldProgress = value;
		oldOffset = ScrollOffset;
	}

	protected override void SwitchModel(CardModel to)
	{
		CardModel from = Model;
		base.SwitchModel(to);

		if (from != to)
		{
			if (to != null)
			{
				baseAlpha = 1f;
			}
			else
			{
				baseAlpha = 0.75f;
			}

			// The cache is reset so the next LateUpdate redraws with the new baseAlpha even if
			// progress did not move.
			oldProgress = -1;
			oldOffset = -1;
		}
	}

	protected override void SetSelectable(bool selectable)
	{
		if (selectable)
		{
			baseAlpha = 1f;
			baseColour = Color.white;
		}
		else
		{
			baseAlpha = 0.75f;
			baseColour = new Color(1, 0.75f, 0.75f);
		}

		base.SetSelectable(selectable);
	}
}
