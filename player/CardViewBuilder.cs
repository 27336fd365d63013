using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Builds a card view prefab (Popup/Scroll/Draw/TableCardView): the view, a MeshRenderer, an
/// Animator and an EventTrigger on the root; a Canvas child with its CanvasGroup holding the name
/// and class captions (each under its own box), the description, the placement and traits
/// captions, and six icon images and values. The subclass's own fields are then filled.
/// </summary>
public static class CardViewBuilder {
	public static T Build<T> (string name) where T : CardView {
		GameObject go = global::Build.Prefab(name);
		T view = go.AddComponent<T>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<Animator>();
		go.AddComponent<EventTrigger>();

		GameObject canvas = global::Build.Child(go, "Canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<CanvasGroup>();
		global::Build.Set(view, "captionName", global::Build.Text(global::Build.Child(canvas, "Name"), "Text", ""));
		global::Build.Set(view, "captionClass", global::Build.Text(global::Build.Child(canvas, "Class"), "Text", ""));
		TextFitter description = global::Build.Add<TextFitter>(canvas, "Description");
		global::Build.Set(description, "output", description.gameObject.AddComponent<Text>());
		global::Build.Set(view, "captionDescription", description);
		view.captionPlacement = global::Build.Child(canvas, "Placement");
		global::Build.Text(view.captionPlacement, "Text", "");
		view.captionTraits = global::Build.Child(canvas, "Traits");
		global::Build.Text(view.captionTraits, "Text", "");

		view.iconImages = new Image[6];
		view.iconValues = new Text[6];
		for (int i = 0; i < 6; i++) {
			view.iconImages[i] = global::Build.Add<Image>(canvas, "Icon" + i);
			view.iconValues[i] = global::Build.Text(view.iconImages[i].gameObject, "Value", "");
		}
		return global::Build.Fill(view);
	}
}
