/*
 * Awake settles which single component's colour is faded and lists a ComicElementVisibility for
 * each direct child, adding one where missing, so each level hands the alpha on to the next. Start
 * keeps the target's colour in c with its alpha zeroed, so each target begins transparent. Setting
 * Visibility writes the alpha to the target, recurses into every child and toggles the object
 * active. FadeTo either sets it at once or runs DoFade, which steps Visibility once per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Fades the alpha of a renderer, Image or Text, checked in that order, and passes the same alpha
/// down to every direct child. An object with none of the three only passes the alpha down.
/// </summary>
public class ComicElementVisibility : MonoBehaviour
{
    private enum Mode { None, RenderColour, ImageColour, TextColour }

    private ComicElementVisibility[] children;
    /// <summary>
    /// Only the alpha changes after Start; in None mode c stays the default all-zero colour and
    /// merely carries the alpha down.
    /// </summary>
    private Color c;
    private Mode mode;
    private Renderer r;
    private Image i;
    private Text t;
    private float duration;

    private void Awake()
    {
        r = GetComponent<Renderer>();
        if (r != null)
        {
            mode = Mode.RenderColour;
        }
        else
        {
            i = GetComponent<Image>();
            if (i != null)
            {
                mode = Mode.ImageColour;
            }
            else
            {
                t = GetComponent<Text>();
                if (t != null)
                {
                    mode = Mode.TextColour;
                }
            }
        }

        List<ComicElementVisibility> childrenList = new List<ComicElementVisibility>(this.transform.childCount);
        for (int i = 0; i < this.transform.childCount; i++)
        {
            GameObject childObject = this.transform.GetChild(i).gameObject;
            ComicElementVisibility vis = childObject.GetComponent<ComicElementVisibility>();
            if (vis == null)
            {
                vis = childObject.AddComponent<ComicElementVisibility>();
            }
            childrenList.Add(vis);
        }
        children = childrenList.ToArray();
    }

    private void Start()
    {
        switch (mode)
        {
            case Mode.RenderColour:
                // Renderer.material gives this renderer its own material instance, so the fade
                // leaves other users of the asset alone.
                c = r.material.color;
                break;
            case Mode.ImageColour:
                c = i.color;
                break;
            case Mode.TextColour:
                c = t.color;
                break;
        }

        c.a = 0;

        switch (mode)
        {
            case Mode.RenderColour:
                r.material.color = c;
                break;
            case Mode.ImageColour:
                i.color = c;
                break;
            case Mode.TextColour:
                t.color = c;
                break;
        }
    }

    public float Visibility
    {
        get { return c.a; }
        set
        {
            // Equal values skip everything, children included; since Start already leaves c.a at
            // 0, setting 0 before any fade-in changes nothing.
            if (c.a != value)
            {
                c.a = value;
                switch (mode)
                {
                    case Mode.RenderColour:
                        r.material.color = c;
                        break;
                    case Mode.ImageColour:
                        i.color = c;
                        break;
                    case Mode.TextColour:
                        t.color = c;
                        break;
                }
                foreach (ComicElementVisibility child in children)
                {
                    child.Visibility = value;
                }

                // At exactly 0 the object is deactivated, and its coroutines stop with it. Any other
                // value activates it again, so children come back when their parent fades in.
                if (value == 0)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(true);
                }
            }
        }
    }

    public void FadeTo(float visibility, float duration)
    {
        float oldVisibility = Visibility;
        if (visibility != oldVisibility)
        {
            if (duration > 0)
            {
                this.StopCoroutine("DoFade");

                this.duration = duration;

                // A faded-out element is inactive, and a coroutine can't start on an inactive
                // object, so it is activated first.
                gameObject.SetActive(true);

                this.StartCoroutine("DoFade", visibility);
            }
            else
            {
                // A duration of 0 or less cancels any running fade and applies the value at once.
                this.StopCoroutine("DoFade");
                gameObject.SetActive(true);
                Visibility = visibility;
            }
        }
    }

    private IEnumerator DoFade(float visibility)
    {
        float timer = 0;
        float from = Visibility;
        while (timer < duration)
        {
            // Waiting before each step, with Lerp clamping its fraction at 1, makes the last pass
            // land on the target: 0 to 1 over 0.5 s in 0.2 s frames gives 0.4, 0.8, then 1.
            yield return null;
            timer += Time.deltaTime;
            Visibility = Mathf.Lerp(from, visibility, timer/duration);
        }

        Visibility = visibility;
    }
}
