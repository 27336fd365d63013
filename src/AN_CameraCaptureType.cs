/// <summary>
/// Selects whether a camera capture returns a thumbnail or full-size photo.
/// </summary>
public enum AN_CameraCaptureType {
	Thumbnail,
	FullSizePhoto
}
