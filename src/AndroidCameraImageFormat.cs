/// <summary>
/// Camera output image encoding choice: JPG is 0, PNG 1.
/// </summary>
public enum AndroidCameraImageFormat {
	JPG,
	PNG
}
