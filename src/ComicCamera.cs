/*
 * Moves one camera's viewport rect, fades a child ComicPanelFader and holds the ComicPanel the
 * camera frames. Assigning Panel swaps and restarts the framed panel and centres the camera on it,
 * or deactivates the camera when given null. MoveViewport stores start and end values in fields
 * for MoveViewportCoroutine to blend over time. SetViewport and each new MoveViewport cancel a
 * running blend by name first.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class ComicCamera : MonoBehaviour
{
    public GameObject panelObject;
    private ComicPanelFader fader;

    private Camera cam;
    private AnimationCurve interpolation;
    private Rect oldVP;
    private Rect newVP;
    private float oldVisibility;
    private float newVisibility;
    private float duration;
    ComicPanel panel;

    private void Awake()
    {
        cam = gameObject.GetComponent<Camera>();
        fader = GetComponentInChildren<ComicPanelFader>();
    }

    private void Start()
    {
        Visibility = 0;
    }

    public void Reset()
    {
        Visibility = 0;
        Panel = null;
    }

    public ComicPanel Panel
    {
        get
        {
            return panel;
        }

        set
        {
            // The outgoing panel is deactivated first, so assigning the same panel again
            // deactivates it, reactivates it and restarts it through Initialise.
            if (panel != null)
            {
                panel.gameObject.SetActive(false);
            }

            panel = value;
            if (value == null)
            {
                gameObject.SetActive(false);
                panelObject = null;
            }
            else
            {
                panelObject = panel.gameObject;
                gameObject.SetActive(true);
                panel.gameObject.SetActive(true);
                panel.Initialise();

                //just make sure the parent object comes into focus first
                Vector3 pos = panel.gameObject.transform.position;
                pos.z = gameObject.transform.position.z;
                gameObject.transform.position = pos;
            }
        }
    }

    public Rect ViewportRect
    {
        get { return cam.rect; }
    }

    public float Visibility
    {
        get { return fader.Visibility; }
        set { fader.Visibility = value; }
    }

    public void SetViewport(Rect rect, float visibility)
    {
        StopCoroutine("MoveViewportCoroutine");
        cam.rect = rect;
        Visibility = visibility;
    }

    public void MoveViewport(Rect rect, float visibility, AnimationCurve curve, float duration)
    {
        // Assigning a null Panel deactivates the camera, and a coroutine can't start on an
        // inactive object, so the values are applied at once instead.
        if (Panel != null)
        {
            this.StopCoroutine("MoveViewportCoroutine");

            interpolation = curve;
            oldVP = cam.rect;
            newVP = rect;
            oldVisibility = Visibility;
            newVisibility = visibility;
            this.duration = duration;

            this.StartCoroutine("MoveViewportCoroutine");
        }
        else
        {
            SetViewport(rect, visibility);
        }
    }

    private IEnumerator MoveViewportCoroutine()
    {
        float timer = 0;
        float progress;

        while (timer < duration)
        {
            // The curve turns the elapsed fraction into blend progress: duration 0.5 at timer 0.25
            // evaluates it at 0.5. The timer uses scaled deltaTime, so fast-forward shortens the
            // blend.
            progress = interpolation.Evaluate(timer / duration);
            if (oldVP != newVP)
            {
                // Position and size are interpolated together.
                Rect vp = new Rect(Mathf.Lerp(oldVP.x, newVP.x, progress), Mathf.Lerp(oldVP.y, newVP.y, progress), Mathf.Lerp(oldVP.width, newVP.width, progress), Mathf.Lerp(oldVP.height, newVP.height, progress));
                cam.rect = vp;
            }
            if (oldVisibility != newVisibility)
            {
                Visibility = Mathf.Lerp(oldVisibility, newVisibility, progress);
            }

            yield return null;
            timer += Time.deltaTime;
        }

        // The last frame usually ends short of progress 1, so the end values are set exactly here;
        // a duration of 0 skips the loop and lands here at once.
        cam.rect = newVP;
        Visibility = newVisibility;
    }
}
