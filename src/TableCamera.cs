using UnityEngine;
using System.Collections;

/// <summary>
/// Orthographic camera over the card table that keeps its view inside the best-fit extents while
/// panning, zooming, pinching and animating toward cards.
/// </summary>
public class TableCamera : MonoBehaviour {

    public Rect startingBounds;
    public Rect extentsMax, extentsMin;
	private Camera cam;

	/// <summary>
	/// The resolution. If the resolution changes, then BestFitRect is recalculated.
	/// </summary>
	private Vector2 resolution;

	/// <summary>
	/// The best fit rectangles. The maximum and minimum extents of the camera, adjusted for aspect ratio.
	/// </summary>
	public Rect bestFitMax, bestFitMin;

	/// <summary>
	/// Viewport corners in Unity viewport space (0..1), turned into world points to measure what
	/// the camera currently shows.
	/// </summary>
	private Vector3 viewportBL = new Vector3(0f, 0f);
	private Vector3 viewportTR = new Vector3(1f, 1f);

	public AnimationCurve movementCurve;
	public float movementDuration;

	void Awake() {
		cam = gameObject.GetComponent<Camera>();
	}

    void Start () {
		//refresh resolution
		Resolution res = Screen.currentResolution;
		resolution = new Vector2(res.width, res.height);
		RefreshViewportBounds(resolution);

		ResetCamera();
		ResetPinch();


		// Starts one step in from the full view: ZoomCamera subtracts the amount, so 16 shrinks the
		// orthographic size by 16 before the bounds clamp runs.
		ZoomCamera(16f);
    }
	/// <summary>
	/// Resets the camera for initialisation of the board.
	/// </summary>
	private void ResetCamera() {
		// Begins at the largest allowed view, centred on the aspect-fitted max extents; the z of
		// -200 keeps the camera in front of the cards at z -80.
		Vector2 point = bestFitMax.center;
		gameObject.transform.position = new Vector3(point.x, point.y, -200f);
		cam.orthographicSize = bestFitMax.height/2f;
	}
	/// <summary>
	/// Both best-fit rects depend on the screen aspect, so this must run again before any bounds
	/// check whenever the size changes.
	/// </summary>
	private void RefreshViewportBounds(Vector2 size) {
		bestFitMax = GetBestFitRectangle(extentsMax, size);
		bestFitMin = GetBestFitRectangle(extentsMin, size);
	}
	/// <summary>
	/// Checks if viewport exceeds extents max/min, and adjusts the camera so it fits exactly.
	/// The viewport will at most exactly match extents max/min in either axis.
	/// </summary>
	private void CheckViewportBounds() {
		// Corners are measured after the move or resize, so the checks below see the view as it is
		// now.
		Vector3 viewportBL = cam.ViewportToWorldPoint(this.viewportBL);
		Vector3 viewportTR = cam.ViewportToWorldPoint(this.viewportTR);

		float viewportWidth = viewportTR.x - viewportBL.x;
		float viewportHeight = viewportTR.y - viewportBL.y;

		//first check, if the view becomes smaller than min, resize camera to the min extents

		if (viewportHeight < bestFitMin.height) {
			// Height is tested before width because the best-fit rects already match the screen
			// aspect, so a legal height implies a legal width.
			cam.orthographicSize = bestFitMin.height / 2f;
		}
		//second check, if the view becomes larger than max, resize camera to the max extents, center
		else if (viewportHeight > bestFitMax.height) {
			// At the max size the view only just covers bestFitMax, so any offset would show area
			// past the extents; the view is recentred.
			Vector3 enforcedViewportPoint = gameObject.transform.position;
			enforcedViewportPoint.x = bestFitMax.center.x;
			enforcedViewportPoint.y = bestFitMax.center.y;
			gameObject.transform.position = enforcedViewportPoint;
			cam.orthographicSize = bestFitMax.height / 2f;
		}
		else {
			//lastly, if camera exceeds extents, move camera to counteract the violation
			//check the x extents
			Vector3 enforcedCenter = gameObject.transform.position;
			// A view at least as wide as the extents cannot lie inside them, so it is centred
			// instead of pushed toward one edge.
			if (viewportWidth >= extentsMax.width) {//if width exceeds max extents, align to the center
				float center = bestFitMax.center.x;
				enforcedCenter.x = center;
			}
			else {
				// Both edge tests can fire in one call; when they do, the shifts cancel in part
				// and the view stays in the middle.
				if (viewportBL.x < extentsMax.xMin) {
					float diff = Mathf.Abs(viewportBL.x - extentsMax.xMin);
					enforcedCenter.x += diff;
				}
				if (viewportTR.x > extentsMax.xMax) {
					float diff = Mathf.Abs(viewportTR.x - extentsMax.xMax);
					enforcedCenter.x -= diff;
				}
			}

			//check the y extents
			if (viewportHeight >= extentsMax.height) {//if height exceeds max extents, align to the center
				enforcedCenter.y = bestFitMax.center.y;
			}
			else {
				if (viewportBL.y < extentsMax.yMin) {
					float diff = Mathf.Abs(viewportBL.y - extentsMax.yMin);
					enforcedCenter.y += diff;
				}
				if (viewportTR.y > extentsMax.yMax) {
					float diff = Mathf.Abs(viewportTR.y - extentsMax.yMax);
					enforcedCenter.y -= diff;
				}
			}

			//only ever move the camera, no need to scale viewport due to aspect ratio saturation
			gameObject.transform.position = enforcedCenter;
		}
	}

	/// <summary>
	/// Resizes the rectangle to fit the aspect ratio of the screen, evenly crops edges of the rectangle to fit
	/// </summary>
	/// <returns>The best fit rectangle.</returns>
	/// <param name="original">Original.</param>
	/// <param name="size">Size.</param>
	private Rect GetBestFitRectangle(Rect original, Vector2 size) {

		// Crops or pads evenly around the centre. Example: a 400x400 rect on a 16:9 screen becomes
		// about 711 wide with x lowered by about 155, and the centre is unchanged.
		Rect rect = original;

		float ratio_original = rect.width/rect.height;
		float ratio_target = size.x / size.y;
		
		//if same aspect ratio, just use the original
		if (ratio_original == ratio_target) {
			return original;

		}
		else if (ratio_original > ratio_target) {
			float oldHeight = rect.height;
			// The rect is wider than the screen, so the height grows to match the screen aspect
			// and y is lowered by half the increase.
			rect.height = rect.width/ratio_target;
			rect.y -= (rect.height-oldHeight)/2f;
		}
		else {
			float oldWidth = rect.width;
			rect.width = rect.height*ratio_target;
			rect.x -= (rect.width-oldWidth)/2f;
		}

		return rect;
	}
	/// <summary>
	/// Moves the camera directly in unity viewport coordinates.
	/// </summary>
	/// <param name="delta">The movement as a fraction of the viewport.</param>
	public void MoveCamera(Vector2 delta) {
		//calculate how much world space the screen occupes, so we can move it across by percentages
		Vector3 viewportBL = cam.ViewportToWorldPoint(Vector3.zero);
		Vector3 viewportTR = cam.ViewportToWorldPoint(new Vector3(1f, 1f));
		Vector2 viewportSize = new Vector2(viewportTR.x-viewportBL.x, viewportTR.y-viewportBL.y);
		//move camera
		gameObject.transform.Translate(-delta.x*viewportSize.x, -delta.y*viewportSize.y, 0f);

		CheckViewportBounds();
	}
	/// <summary>
	/// Changes the camera zoom by the given amount.
	/// </summary>
	/// <param name="amount">Amount.</param>
	public void ZoomCamera(float amount) {
		// A positive amount shrinks the orthographic size, which zooms in; the clamp below can
		// then undo part of the change.
		cam.orthographicSize -= amount;

		CheckViewportBounds();
	}

	private float startDistance;
	private float startOrthoSize;
	private float pinchVelocity;
	private bool pinching;
	/// <summary>
	/// The first two-finger frame records the starting distance and size. Later frames scale the
	/// size by startDistance/distance, so spreading the fingers apart zooms in.
	/// </summary>
	public void HandlePinch(Touch t1, Touch t2) {
		if (!pinching) {
			pinching = true;
			// Points come from ScreenToWorldPoint while the size is changing, so the measured
			// distance feeds back into the zoom; SmoothDamp damps that loop.
			Vector2 s1 = (Vector2)cam.ScreenToWorldPoint(t1.position);
			Vector2 s2 = (Vector2)cam.ScreenToWorldPoint(t2.position);
			startDistance = Vector2.Distance(s1, s2);
			startOrthoSize = cam.orthographicSize;
			pinchVelocity = 0f;
		}
		else {
			Vector2 pos1 = (Vector2)cam.ScreenToWorldPoint(t1.position);
			Vector2 pos2 = (Vector2)cam.ScreenToWorldPoint(t2.position);
			float distance = Vector2.Distance(pos1, pos2);
			// A zero distance, when both touches share one point, divides by zero and yields
			// infinity; the bounds check then snaps to the max size.
			float ratio = startDistance/distance;
			cam.orthographicSize = Mathf.SmoothDamp(cam.orthographicSize, startOrthoSize*ratio, ref pinchVelocity, 0.5f);
			CheckViewportBounds();
		}
	}

	public void ResetPinch() {
		pinching = false;
	}

	/// <summary>
	/// Moves the camera viewport to fit the given rect, and resizes the camera to fit it horizontally or vertically
	/// to make sure the entire rect is fit in the viewport, without extending past the extents
	/// </summary>
	/// <returns>The animated fit to rect.</returns>
	/// <param name="target">Target.</param>
	IEnumerator AnimatedFitToRect(Rect target) {

		// The target is fitted to the screen aspect first, so reaching sizeTo shows the whole
		// target with padding on one axis.
		Rect bestFitTarget = GetBestFitRectangle(target, resolution);
		
        Vector3 positionFrom = gameObject.transform.position;
		float sizeFrom = cam.orthographicSize;
		
		Vector3 positionTo = (Vector3)bestFitTarget.center;


		positionTo.z = positionFrom.z;

		float sizeTo = bestFitTarget.height/2f;
		
		float timer = 0f;
		float inverseMovementDuration = 1f/movementDuration;
		// The first frame is skipped because timer is 0 and nothing has moved; the last step is
		// written outright after the loop.
		while (timer < movementDuration) {
			if (timer > 0f) {
				float lerpAmount = Mathf.Clamp(timer*inverseMovementDuration, 0f,1f);
				gameObject.transform.position = Vector3.Lerp(positionFrom, positionTo, lerpAmount);
				
				
				//set ortho size
				cam.orthographicSize = Mathf.Lerp(sizeFrom, sizeTo, lerpAmount);
				
				//still need to ensure that the exceeding edges are clipped (size too small) and no extents less than max extents are visible
				CheckViewportBounds();
			}
			
			yield return null;
			timer += Time.deltaTime;
		}
		// These final values skip CheckViewportBounds, so the last frame can leave the view
		// outside the extents until the next input.
		gameObject.transform.position = positionTo;
		cam.orthographicSize = sizeTo;
	}
	
	IEnumerator AnimatedMoveToTarget(Vector3 target) {
		
        Vector3 positionFrom = gameObject.transform.position;

		float timer = 0f;
		float lerpAmount = 0f;
		
		while (timer < movementDuration) {
			if (timer > 0f) {
				// Unlike the fit animation, progress runs through movementCurve for easing, and
				// only the position changes.
				lerpAmount = movementCurve.Evaluate(timer/movementDuration);
				gameObject.transform.position = Vector3.Lerp(positionFrom, target, lerpAmount);
				
				//still need to ensure that the exceeding edges are clipped (size too small) and no extents less than max extents are visible
				CheckViewportBounds();
			}
			
			yield return null;
			timer += Time.deltaTime;
		}
	}


	/// <summary>
	/// Focuses the camera to fit the given extents in the vertical axis and animates it, resizing the camera
	/// so the target fits.
	/// </summary>
	/// <param name="target">Target.</param>
	public void FocusCamera(Rect target) {
		// The coroutines are started by string name, so they can be stopped by that name. A new
		// focus replaces any pan or focus already running.
		StopCoroutine("AnimatedFitToRect");
		StopCoroutine("AnimatedMoveToTarget");

		StartCoroutine("AnimatedFitToRect", target);
	}


	/// <summary>
	/// Moves the camera if the rect is outside of the viewport.
	/// If the rect is larger than the viewport, the camera is focused on it instead.
	/// </summary>
	/// <returns>The camera to fit.</returns>
	/// <param name="target">Target.</param>
	public bool MoveCameraToFit(Rect target) {
		Vector3 viewportBL = cam.ViewportToWorldPoint(this.viewportBL);
		Vector3 viewportTR = cam.ViewportToWorldPoint(this.viewportTR);

		//x axis needs manual negation due to the local rotation of the containing gameobject
		//(points reference global world space, including rotation)
		viewportBL.x *= -1;
		viewportTR.x *= -1;

		float viewportWidth = viewportTR.x - viewportBL.x;
		float viewportHeight = viewportTR.y - viewportBL.y;
		
		//check if rect larger than viewport, if so move/resize instead of the cam
		if (target.width >= viewportWidth || target.height >= viewportHeight) {
			FocusCamera(target);
			return true;
		}
		
		bool validMove = false;
		
		
		//check if between viewport extents, if not then correct the camera to line it up with the extents
		Vector3 enforcedViewportPoint = gameObject.transform.position;
		
		//is the card's Left edge outside?
		if (target.xMin < viewportBL.x) {
			float diff = Mathf.Abs(target.xMin - viewportBL.x);
			enforcedViewportPoint.x -= diff;
			validMove = true;
		}
		
		//right edge
		if (target.xMax > viewportTR.x) {
			float diff = Mathf.Abs(target.xMax - viewportTR.x);
			enforcedViewportPoint.x += diff;
			validMove = true;
		}
		
		//same for y axis
		if (target.yMin < viewportBL.y) {
			float diff = Mathf.Abs(target.yMin - viewportBL.y);
			enforcedViewportPoint.y -= diff;
			validMove = true;
		}
		
		if (target.yMax > viewportTR.y) {
			float diff = Mathf.Abs(target.yMax - viewportTR.y);
			enforcedViewportPoint.y += diff;
			validMove = true;
		}

		// Returns false and starts no animation when the target is already fully inside the view.
		if (validMove) {
			StopCoroutine("AnimatedFitToRect");
			StopCoroutine("AnimatedMoveToTarget");
			StartCoroutine("AnimatedMoveToTarget", enforcedViewportPoint);
		}

		return validMove;
	}
	/// <summary>
	/// Attempts to move camera to fit max extents.
	/// </summary>
	/// <returns><c>true</c>, if camera to fit extents was moved, <c>false</c> otherwise.</returns>
	public bool MoveToFitExtents() {
		return MoveCameraToFit(bestFitMax);
	}
}
