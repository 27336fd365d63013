// Stand-in for the WP8 Native plugin's WPNFeaturePreview, the MonoBehaviour base class of its
// sample script WP8NativePreviewBackButton. The plugin's preview features are not needed.
using UnityEngine;

public class WPNFeaturePreview : MonoBehaviour {
}
