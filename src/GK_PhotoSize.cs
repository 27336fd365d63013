/*
 * Two photo sizes; GKPhotoSizeSmall is 0 and therefore the default.
 */
using UnityEngine;

public enum GK_PhotoSize {
	
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}
