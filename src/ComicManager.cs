/*
 * Plays a comic as a strip of panels framed by a fixed pool of ComicCameras, kept in cameraChain
 * with the newest page's camera first. Each panel's onComplete calls ProgressSequence, which
 * advances currentPage and runs SwitchPanels, or EndSequence after the last panel. SwitchPanels
 * slides the showing cameras one slot along, recycles the last camera as the front one for the new
 * page and clears cameras beyond the visible count. SetUpCameras derives that count and the slot
 * rects from the resolution and reruns on resolution changes, while the remaining methods toggle
 * playback and show or hide the controls bar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class ComicManager : MonoBehaviour, ICancelHandler, IPauseButtonHandler, IMenuButtonHandler
{
    private const int ButtonPlayPause = 0;
    private const int ButtonFastForward = 1;
    private const int ButtonAutoInput = 2;
    private const int ButtonSkip = 3;

    public int panelWidth;
    public int panelHeight;
    public int panelPadding;

    public string completionScene;

    public float switchDuration;
    public AnimationCurve switchInterpolation;

    private LinkedList<ComicCamera> cameraChain = new LinkedList<ComicCamera>();
    private bool paused;
    private bool ffwd;
    private bool auto;
    public ComicPanel[] panels;
    private int currentPage;
    private float timer;

    public GameObject screenManager;
    public ComicCamera[] cameras;
    Resolution resolution;
    int numVisibleCameras;
    Vector2 viewportSize;
    Rect[] viewports;

    public GameObject comicAreaObject;
    public GameObject controlsAreaObject;

    ShelterTouchInputModule touchInput;
    ShelterStandaloneInputModule standaloneInput;
    
    public Button[] buttons;
    public Image[] buttonImages;
    public Sprite[] buttonSprites;
    public Sprite[] buttonAlternateSprites;
    Color controlsHover = new Color(1, 1, 1, 1);
    public Image controlsArea;

    void Awake()
    {
        touchInput = EventSystem.current.gameObject.GetComponent<ShelterTouchInputModule>();
        standaloneInput = EventSystem.current.gameObject.GetComponent<ShelterStandaloneInputModule>();

        foreach (ComicCamera cam in cameras)
        {
            // Integer division: a panelHeight of 505 gives an orthographicSize of 50.
            cam.GetComponent<Camera>().orthographicSize = panelHeight / 10;
            cameraChain.AddLast(cam);
        }

        foreach (ComicPanel panel in panels)
        {
            panel.onComplete += ProgressSequence;
        }

        screenManager.GetComponent<ScreenManager>().onResolutionChange += HandleResolutionChange;
        resolution = Screen.currentResolution;
    }

    // Use this for initialization
    void Start()
    {
        paused = false;
        ffwd = false;
        auto = false;

        foreach (ComicPanel panel in panels)
        {
            panel.gameObject.SetActive(false);
        }

        SelectControlArea();
        this.StartCoroutine("AutoHideControls");

        Reset();
    }

    void OnDestroy()
    {
        // Time.timeScale is global and FastForward may leave it at 4, so it is restored when the
        // manager goes away.
        Time.timeScale = 1;
    }

    void Reset()
    {
        // -1 makes SetUpCameras assign no panels yet and lets the ProgressSequence call below land
        // on page 0.
        currentPage = -1;

        SetUpCameras();

        foreach (ComicPanel panel in panels)
        {
            panel.Reset();
        }

        ProgressSequence();
    }

    void ProgressSequence()
    {
        // Cancels a switch still in progress; starting it by name is what lets this call find it.
        this.StopCoroutine("SwitchPanels");

        currentPage++;
        if (currentPage >= panels.Length)
        {
            this.StartCoroutine("EndSequence");
        }
        else
        {
            this.StartCoroutine("SwitchPanels");
        }
    }

    IEnumerator SwitchPanels()
    {
        while (!SceneManager.Current.Loaded)
        {
            yield return null;
        }

        //all current viewports shift across, each to the next slot
        int vp = 1;
        foreach (ComicCamera cam in cameraChain)
        {
            if (cam.Panel != null)
            {
                // Cameras whose panel's PageNumber is at least numVisibleCameras fade to 0 while
                // moving; the rest stay fully visible.
                float vis = (cam.Panel.PageNumber < numVisibleCameras) ? 1 : 0;
                // A camera at chain position n moves to slot n + 1; the last slot, index
                // numVisibleCameras, is never filled by SetUpCameras and stays a zero-size Rect.
                cam.MoveViewport(viewports[vp], vis, switchInterpolation, switchDuration);
            }
            else
            {
                break;
            }

            vp++;
        }

        yield return new WaitForSeconds(switchDuration / 2);

        //now shuffle the cameras, and initialise the next panel in
        ComicCamera cFront = cameraChain.Last.Value;
        cameraChain.RemoveLast();
        cameraChain.AddFirst(cFront);
        cFront.Panel = panels[currentPage];

        // The recycled camera is snapped into slot 0 fully hidden; since the rect then stays the
        // same, only its visibility blends to 1.
        cameraChain.First.Value.SetViewport(viewports[0], 0);
        cameraChain.First.Value.MoveViewport(viewports[0], 1, switchInterpolation, switchDuration/2);

        int counter = 0;
        LinkedListNode<ComicCamera> itr = cameraChain.First;
        while (itr != null)
        {
            // With three cameras and two slots, chain A, B, C becomes C, A, B with C on the new
            // page, and B, now third, loses its panel and is deactivated.
            if (counter >= numVisibleCameras)
            {
                itr.Value.Panel = null;
            }
            itr = itr.Next;
            counter++;
        }

        yield return new WaitForSeconds(switchDuration / 2);
    }

    IEnumerator EndSequence()
    {
        foreach (ComicCamera cam in cameraChain)
        {
            cam.MoveViewport(cam.ViewportRect, 0, switchInterpolation, switchDuration);
        }

        // Twice the fade length passes before the scene changes.
        yield return new WaitForSeconds(switchDuration * 2);

        Application.LoadLevel(completionScene);
    }

    private void SetUpCameras()
    {
        Vector2 res = new Vector2(resolution.width, resolution.height);
        float ratio = res.x / res.y;
        float ratioHint = (float)panelWidth / (float)panelHeight;
        // Rounds the quotient to the nearest count: 1920x1080 with square panels gives 1.78 / 1,
        // floor 1, and the remainder 0.78 is at least 0.5, so 2 panels show.
        numVisibleCameras = Mathf.FloorToInt(ratio / ratioHint);
        if (ratio % ratioHint >= ratioHint / 2)
        {
            numVisibleCameras++;
        }

        float horizPadding = panelPadding / res.x;
        float totalPadding = (numVisibleCameras + 1) * panelPadding;
        float totalViewportWidth = res.x - totalPadding;
        // Continuing with padding 20: three gaps leave 1920 - 60 = 1860 px, 930 per panel, so
        // width is 0.484 of the screen and height, by the panel ratio, 930 / 1080 = 0.861.
        Vector2 vpSize = new Vector2(totalViewportWidth / numVisibleCameras / res.x, totalViewportWidth / numVisibleCameras / ratioHint / res.y);
        // Sized one past the visible count because SwitchPanels can move a camera to slot
        // numVisibleCameras.
        viewports = new Rect[numVisibleCameras + 1];

        // Slot 0 is rightmost and later slots step left: in the example x is 0.505 then 0.010,
        // both at y 0.069.
        float currentX = 1 - horizPadding - vpSize.x;
        float currentY = (1 - vpSize.y) / 2;
        for (int i = 0; i < numVisibleCameras; i++)
        {
            viewports[i] = new Rect(currentX, currentY, vpSize.x, vpSize.y);
            currentX -= horizPadding + vpSize.x;
        }

        // Clearing every camera deactivates them all before the visible ones are reassigned.
        foreach (ComicCamera cam in cameraChain)
        {
            cam.Reset();
        }

        int page = currentPage;
        int counter = 0;
        // Reassigns the current page and the ones before it from front to back, up to the visible
        // count, so a resolution change keeps the newest pages showing.
        foreach (ComicCamera cam in cameraChain)
        {
            if (page < 0 || counter >= numVisibleCameras)
            {
                break;
            } 
            cam.Panel = panels[page];
            cam.SetViewport(viewports[counter], 1);
            page--;
            counter++;
        }
    }

    void HandleResolutionChange(Resolution resolution)
    {
        this.resolution = resolution;
        SetUpCameras();
    }

    public void PlayPause()
    {
        if (paused)
        {
            paused = false;
            buttonImages[ButtonPlayPause].sprite = buttonSprites[ButtonPlayPause];
        }
        else
        {
            paused = true;
            buttonImages[ButtonPlayPause].sprite = buttonAlternateSprites[ButtonPlayPause];
        }
    }

    public void FastForward()
    {
        if (ffwd)
        {
            ffwd = false;
            buttonImages[ButtonFastForward].sprite = buttonSprites[ButtonFastForward];
            Time.timeScale = 1;
        }
        else
        {
            ffwd = true;
            buttonImages[ButtonFastForward].sprite = buttonAlternateSprites[ButtonFastForward];
            // Game time runs four times faster, which also shortens every WaitForSeconds and every
            // blend driven by deltaTime.
            Time.timeScale = 4;
        }
    }

    public void AutoInput()
    {
        if (auto)
        {
            auto = false;
            buttonImages[ButtonAutoInput].sprite = buttonSprites[ButtonAutoInput];
        }
        else
        {
            auto = true;
            buttonImages[ButtonAutoInput].sprite = buttonAlternateSprites[ButtonAutoInput];
        }
    }

    public void Skip()
    {
        Application.LoadLevel(completionScene);
    }

    void ShowControls()
    {
        foreach (Button button in buttons)
        {
            button.interactable = true;
        }
        controlsArea.color = controlsHover;
    }

    void HideControls()
    {
        foreach (Button button in buttons)
        {
            button.interactable = false;
        }
        Color invisible = Color.white;
        invisible.a = 0.0f;
        controlsArea.color = invisible;
    }

    public void HandleControlsAreaEnter(BaseEventData e)
    {
        // Only the standalone module reacts to entering, so hovering shows the controls and
        // cancels the auto-hide.
        if (e.currentInputModule == standaloneInput)
        {
            this.StopCoroutine("AutoHideControls");
            ShowControls();
        }
    }

    public void HandleComicAreaEnter(BaseEventData e)
    {
        // Needs a selected object too, so entering the comic area with nothing selected leaves the
        // controls as they are.
        if (e.currentInputModule == standaloneInput && e.selectedObject != null)
        {
            this.StopCoroutine("AutoHideControls");
            this.HideControls();
        }
    }

    public void HandleControlsAreaTap(BaseEventData e)
    {
        // Touch taps show the controls and restart the four-second timer; the selection moves to
        // the controls area for any module.
        if (e.currentInputModule == touchInput)
        {
            this.StopCoroutine("AutoHideControls");
            this.ShowControls();
            this.StartCoroutine("AutoHideControls");
        }
        EventSystem.current.SetSelectedGameObject(controlsAreaObject);
    }

    public void HandleComicAreaTap(BaseEventData e)
    {
        this.StopCoroutine("AutoHideControls");
        HideControls();

        // The tap unblocks the current segment of the front camera's panel, which shows the newest
        // page.
        LinkedListNode<ComicCamera> cam = cameraChain.First;
        if (cam != null)
        {
            ComicPanel panel = cam.Value.Panel;
            if (panel != null)
            {
                panel.Unblock();
            }
        }
    }

    private IEnumerator AutoHideControls()
    {
        yield return new WaitForSeconds(4);
        EventSystem.current.SetSelectedGameObject(comicAreaObject);
    }

    public void SelectComicArea()
    {
        this.StopCoroutine("AutoHideControls");
        this.HideControls();
    }

    public void SelectControlArea()
    {
        this.ShowControls();
        this.StopCoroutine("AutoHideControls");
    }

    public void OnCancel(BaseEventData data)
    {
        // Cancel toggles the selection between the controls area and the comic area.
        if (EventSystem.current.currentSelectedGameObject == controlsAreaObject)
        {
            EventSystem.current.SetSelectedGameObject(comicAreaObject);
        }
        else
        {
            EventSystem.current.SetSelectedGameObject(controlsAreaObject);
        }
    }

    public void OnMenuButton(BaseEventData data)
    {
        this.Skip();
    }

    public void OnPauseButton(BaseEventData data)
    {
        this.PlayPause();
    }
}
