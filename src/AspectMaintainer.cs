/*
 * Drives the sibling LayoutElement's minimum size from this RectTransform's sizeDelta so the
 * element keeps a fixed ratio. Both layout passes run the same calculation.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(LayoutElement))]
[ExecuteInEditMode()]
public class AspectMaintainer : MonoBehaviour, ILayoutSelfController
{
	public float aspect;
	public bool vertical = true;
	private LayoutElement layout;

	void Awake()
	{
		layout = GetComponent<LayoutElement>();
	}

	public void SetLayoutHorizontal()
	{
		SetLayout();
	}

	public void SetLayoutVertical()
	{
		SetLayout();
	}

	private void SetLayout()
	{
		RectTransform rt = transform as RectTransform;

		if (vertical)
		{
			// Height follows width: with sizeDelta.x 200 and aspect 0.5, minHeight becomes 100,
			// and -1 clears the other axis's minimum.
			layout.minHeight = rt.sizeDelta.x * aspect;
			layout.minWidth = -1f;
		}
		else
		{
			layout.minWidth = rt.sizeDelta.y / aspect;
			layout.minHeight = -1f;
		}
	}
}
