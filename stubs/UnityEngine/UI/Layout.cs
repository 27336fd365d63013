// Stand-in for Unity's UI layout types (engine stand-in): LayoutElement, LayoutGroup, HorizontalOrVerticalLayoutGroup,
// VerticalLayoutGroup, ILayoutController, ILayoutSelfController. Plain values; no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public interface ILayoutController {
		void SetLayoutHorizontal ();
		void SetLayoutVertical ();
	}

	public interface ILayoutSelfController : ILayoutController { }

	public class LayoutElement : UIBehaviour {
		[SerializeField] private float m_MinWidth = -1f;
		[SerializeField] private float m_MinHeight = -1f;
		public virtual float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
		public virtual float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; } }
	}

	public abstract class LayoutGroup : UIBehaviour { }
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
