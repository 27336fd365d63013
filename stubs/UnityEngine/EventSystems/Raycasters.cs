// Stand-in for Unity's raycasters (engine stand-in): BaseRaycaster, PhysicsRaycaster, Physics2DRaycaster. Nothing is
// cast: the host names the clicked object directly.
namespace UnityEngine.EventSystems {
	public abstract class BaseRaycaster : UIBehaviour { }
	public class PhysicsRaycaster : BaseRaycaster { }
	public class Physics2DRaycaster : PhysicsRaycaster { }
}
