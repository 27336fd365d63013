// Stand-in for Unity's UnityEngine.Assertions and UnityEngine.Rendering namespaces (engine stand-in): the scripts import
// them and use nothing from them, so each only has to exist.
namespace UnityEngine.Assertions {
	internal static class Placeholder { }
}

namespace UnityEngine.Rendering {
	internal static class Placeholder { }
}
