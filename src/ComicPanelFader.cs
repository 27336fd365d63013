/*
 * Keeps a black overlay quad sized to cover its camera's view and maps visibility to its opacity.
 */
using UnityEngine;

public class ComicPanelFader : MonoBehaviour 
{
    public GameObject cameraObject;
    private Camera cam;
    private float height;
    private float width;
    private Vector3 scale;

    private void Awake()
    {
        cam = cameraObject.GetComponent<Camera>();
        scale = new Vector3(2, 2, 1);
    }

    public float Visibility
    {
        get 
        { 
            // Stored inverted: visibility 1 is alpha 0, fully clear, and visibility 0 is opaque
            // black.
            return 1 - GetComponent<Renderer>().material.color.a; 
        }
        set 
        {
            Color fadeColour = Color.black;
            fadeColour.a = 1 - value;
            GetComponent<Renderer>().material.color = fadeColour;
        }
    }
    
    private void Update()
    {
        if (height != cam.orthographicSize)
        {
            height = cam.orthographicSize;
            width = height * cam.aspect;
            // Rescales only when orthographicSize changes: size 50 at 16:9 gives width 88.9 and
            // scale (181.8, 104).
            scale.x = width * 2 + 4;
            scale.y = height * 2 + 4;
            gameObject.transform.localScale = scale;
        }
    }
}
