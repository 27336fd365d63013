/*
 * Scales this object to cover an orthographic camera's view, recomputing only when
 * orthographicSize changes. With stretch on, x and y take the view's full width and height;
 * otherwise both axes get one shared size from width and height, so the object stays square.
 */
using UnityEngine;

public class TableBackground : MonoBehaviour
{
	public GameObject cameraObject;
	public bool stretch;

	private Camera cam;
	private float height, width;
	private Vector3 scale;

	private void Start()
	{
		cam = cameraObject.GetComponent<Camera>();
		// z stays 1; only x and y are overwritten in Update.
		scale = new Vector3(2, 2, 1);
	}

	private void Update()
	{
		if (height != cam.orthographicSize)
		{
			height = cam.orthographicSize;
			// orthographicSize is half the view height, so width is half the view width. For
			// example, size 5 at aspect 1.6 gives width 8, so stretch scales to 16 by 10. A change
			// of aspect alone does not trigger a recompute.
			width = height * cam.aspect;

			if (stretch)
			{
				scale.x = width * 2;
				scale.y = height * 2;
			}
			else
			{
				float size = GrabBag.MultiTool.GetLargest(width, height) * 2;

				scale.x = size;
				scale.y = size;
			}
			
			gameObject.transform.localScale = scale;
		}
	}
}
