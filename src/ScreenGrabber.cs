/*
 * Unity component that survives scene loads and saves a screenshot, scaled by multiplier, when the
 * "0" button is pressed.
 */
using UnityEngine;

public class ScreenGrabber : MonoBehaviour
{
	public int multiplier = 1;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (Input.GetButtonDown("0"))
		{
			Application.CaptureScreenshot("Screenshot.png", multiplier);
		}
	}
}
