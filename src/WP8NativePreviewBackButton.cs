/*
 * Shows a green Back button in any scene other than the one loaded when this object woke up.
 * Pressing it reloads that scene.
 */
using UnityEngine;

public class WP8NativePreviewBackButton : WPNFeaturePreview
{
    string initalSceneName = "scene";
 
    public WP8NativePreviewBackButton()
    {
    }

    public static WP8NativePreviewBackButton Create()
    {
        var root = new GameObject("BackButton");
        return root.AddComponent<WP8NativePreviewBackButton>();
    }

    void Awake()
    {
        // Because the object survives scene loads, it keeps the first scene's name and can show
        // the button in later scenes.
        DontDestroyOnLoad(gameObject);
        initalSceneName = Application.loadedLevelName;
    }

    void OnGUI()
    {
        float width = 120F;
        // With width 120 the button is 120 by 48, sitting 144 from the right edge and 24 from the
        // top.
        float x = Screen.width - width * 1.2f;
        float y = width * 0.2f;

        if(!Application.loadedLevelName.Equals(initalSceneName))
        {
            // The previous colour is restored afterwards so other OnGUI drawing is not tinted
            // green.
            var oldColor = GUI.color;
            GUI.color = Color.green;
            if (GUI.Button(new Rect(x, y, width, width * 0.4f), "Back"))
            {           
                Application.LoadLevel(initalSceneName);
            }
            GUI.color = oldColor;
        }
    }    
}
