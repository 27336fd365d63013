/*
 * Sizes four border RectTransforms from this object's rect. Each border's length is the larger of
 * the rect's width and height, and its thickness is that length scaled by ratio. The sizes are
 * recomputed in Start, in both layout passes, and every frame once all four borders are assigned.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class BorderFitter : MonoBehaviour, ILayoutController
{
	[SerializeField]
	private RectTransform transformTop;
	[SerializeField]
	private RectTransform transformBottom;
	[SerializeField]
	private RectTransform transformLeft;
	[SerializeField]
	private RectTransform transformRight;
	[SerializeField]
	private float ratio;

	private RectTransform rt;

	void Start()
	{
		rt = transform as RectTransform;

		CalculateSizes();
	}

	public void SetLayoutHorizontal()
	{
		CalculateSizes();
	}

	public void SetLayoutVertical()
	{
		CalculateSizes();
	}

	private void CalculateSizes()
	{
		Rect rect = rt.rect;
		// With a 300×200 rect, size is 300, so each border gets 300 by 300*ratio.
		float size = Mathf.Max(rect.width, rect.height);

		Vector2 v = new Vector2(size, size * ratio);
		transformTop.sizeDelta = v;
		transformBottom.sizeDelta = v;
		transformLeft.sizeDelta = v;
		transformRight.sizeDelta = v;
	}

	void Update()
	{
		if (transformTop != null && transformBottom != null && transformLeft != null && transformRight != null)
		{
			CalculateSizes();
		}
	}
}
