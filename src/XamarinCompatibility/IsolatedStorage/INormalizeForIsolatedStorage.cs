/*
 * Declares a COM-visible interface whose single method returns a normalized object.
 */
using System.Runtime.InteropServices;

namespace XamarinCompatibility.IsolatedStorage {
	[ComVisible(true)]
	public interface INormalizeForIsolatedStorage {
		object Normalize();
	}
}
