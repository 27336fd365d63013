/*
 * Binds a CardModel to a card's visuals: a row of six icon slots, caption texts, the mesh texture
 * and four navigation links. Assigning Model unsubscribes from the old model's three property
 * dictionaries, subscribes to the new one's add and remove events, then rebuilds icons and
 * captions; with no model the object deactivates itself. Each property that has an icon becomes an
 * overlay that listens to that property's change event and writes the new value into the slot's
 * Text. Overlays are sorted by icon priority and given slots in that order, and ResetIcons
 * detaches old overlays before any rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CardView : MonoBehaviour {
  // These things should be set on each card prefab.
  public Image[] iconImages;
  public Text[] iconValues;
  public GameObject captionPlacement;
  public GameObject captionTraits;
  #region Links
  public enum LinkDirection {
    Left, Right, Up, Down
  }
  #endregion Links
  #region Property
  public enum PropertyType {
    Integer, Float, String
  }

  protected interface ICardPropertyOverlay {
    PropertyIcon icon { get; set; }
    PropertyType type { get; set; }
    Image image { get; set; }
    Text text { get; set; }
    void Initialise();
    void Reset();
  }

  /// <summary>
  /// The constructor subscribes to the property at once, but ChangeHandler writes through text, so
  /// text must be set before the property next changes; SetUpIcons assigns it right after sorting.
  /// </summary>
  protected class CardPropertyOverlay<T> : ICardPropertyOverlay {
    private CardProperty<T> property;
    private PropertyChangeHandler<T> handler;

    public CardPropertyOverlay(CardProperty<T> property, PropertyIcon icon, PropertyType type) {
      this.property = property;
      this.icon = icon;
      this.type = type;
      handler = new PropertyChangeHandler<T>(ChangeHandler);
      this.property.OnPropertyChange += handler;
    }

    public PropertyIcon icon { get; set; }
    public PropertyType type { get; set; }
    public Image image { get; set; }
    public Text text { get; set; }

    /// <summary>
    /// Only the new value is shown, formatted with ToString; the previous value is ignored.
    /// </summary>
    public void ChangeHandler(T before, T after) {
      text.text = after.ToString();
    }

    public void Initialise() {
      image.sprite = icon.sprite;
      text.text = property.Value.ToString();
    }

    /// <summary>
    /// Removes the exact delegate added in the constructor so a discarded overlay stops writing
    /// into a slot that a later overlay may reuse.
    /// </summary>
    public void Reset() {
      property.OnPropertyChange -= handler;
      if (image != null)
        image.sprite = null;
      text.text = string.Empty;
      image = null;
      text = null;
    }
  }

  protected class CardPropertyOverlayComparer : IComparer<ICardPropertyOverlay> {
    public int Compare(ICardPropertyOverlay x, ICardPropertyOverlay y) {
      // Ascending by priority, so the lower number gets the earlier slot: priorities 3 and 1 give
      // 1 - 3 = -2, putting the priority-1 overlay in slot 0.
      return x.icon.priority - y.icon.priority;
    }
  }

  protected static CardPropertyOverlayComparer propertyPriorityComparer = new CardPropertyOverlayComparer();

  private void ResetIcons() {
    foreach (ICardPropertyOverlay overlay in cardPropertyOverlays) {
      overlay.Reset();
    }
    // Loops here and below assume exactly six entries in iconImages and iconValues.
    for (int index = 0; index < 6; index++) {
      iconImages[index].enabled = false;
      iconValues[index].enabled = false;
    }
    cardPropertyOverlays.Clear();
  }

  protected virtual void SetUpIcons() {
    // The first call always hides all six slots, even when there are no overlays yet; later calls
    // reset only when overlays exist.
    if (!initialised) {
      ResetIcons();
      initialised = true;
    }
    if (cardPropertyOverlays.Count > 0) {
      ResetIcons();
    }
    if (Model == null)
      return;

    foreach (KeyValuePair<string, CardProperty<int>> integerProperty in Model.intProperties) {
      // A property is shown only if its icon is not None; the icon handle's integer value indexes
      // the factory's iconArray.
      if (integerProperty.Value.icon != CardIconHandle.None) {
        cardPropertyOverlays.Add(new CardPropertyOverlay<int>(integerProperty.Value, CardFactory.Instance.iconArray[(int)integerProperty.Value.icon], PropertyType.Integer));
      }
    }
    foreach (KeyValuePair<string, CardProperty<float>> floatProperty in Model.floatProperties) {
      if (floatProperty.Value.icon != CardIconHandle.None) {
        cardPropertyOverlays.Add(new CardPropertyOverlay<float>(floatProperty.Value, CardFactory.Instance.iconArray[(int)floatProperty.Value.icon], PropertyType.Float));
      }
    }
    foreach (KeyValuePair<string, CardProperty<string>> stringProperty in Model.stringProperties) {
      if (stringProperty.Value.icon != CardIconHandle.None) {
        cardPropertyOverlays.Add(new CardPropertyOverlay<string>(stringProperty.Value, CardFactory.Instance.iconArray[(int)stringProperty.Value.icon], PropertyType.String));
      }
    }

    // List.Sort is not stable, so overlays with equal priority may not keep the int, float, string
    // order in which they were added.
    cardPropertyOverlays.Sort(propertyPriorityComparer);

    int index = 0;
    foreach (ICardPropertyOverlay overlay in cardPropertyOverlays) {
      overlay.image = iconImages[index];
      overlay.text = iconValues[index];
      iconImages[index].enabled = true;
      iconValues[index].enabled = true;
      // Called after image and value are set.
      overlay.Initialise();
      index++;
    }

    // Disables whatever slots were left over, e.g. four overlays fill slots 0 to 3 and this
    // disables 4 and 5.
    for (; index < 6; index++) {
      iconImages[index].enabled = false;
      iconValues[index].enabled = false;
    }
  }

  private void AddRemovePropertiesHandler<V>(TrackableDictionary<string, CardProperty<V>> dictionary, string key) 
  { 
    // Any add or remove on any of the three dictionaries rebuilds every icon and caption rather
    // than changing a single slot.
    SetUpIcons();
    ResetCaptions();
  }

  #endregion Property
  #region Links
  // Don't override.
  public CardView GetInteractibleLinkedView(LinkDirection direction) {
    // The enum order Left, Right, Up, Down maps to LinkedViews indices 0 to 3, so Up reads index
    // 2; an empty link returns null.
    int arrayIndex = (int)direction;
    if (LinkedViews[arrayIndex] != null) {
      return LinkedViews[arrayIndex];
    }
    return null;
  }
  #endregion Links
  #region Status
  private bool selectable;
  public bool Selectable {
    get {
      return selectable;
    }
    set {
      // The field is stored before the virtual hook runs, so an override can read Selectable.
      selectable = value;
      SetSelectable(value);
    }
  }

  protected virtual void SetSelectable(bool selectable) {

  }

  private bool interactible = true;
  public bool Interactible
  {
    get
    {
      return interactible;
    }
    set
    {
      interactible = value;
      // Requires an EventTrigger on this same object; turning it off stops the card receiving its
      // pointer events.
      gameObject.GetComponent<EventTrigger>().enabled = interactible;
    }
  }

  protected virtual void ResetNavigationLinks() {
    // Clears in place when the array exists, so references held elsewhere see the cleared links.
    if (LinkedViews == null) {
      LinkedViews = new CardView[4];
    } else {
      for (int index = 0; index < 4; index++) {
        LinkedViews[index] = null;
      }
    }
  }
  #endregion Status
  #region Model/View Models
  protected Canvas canvas;
  protected MeshRenderer meshRenderer;
  protected Animator animator;
  private CanvasGroup group;
  // Caption Text Objects
  private Text captionTextPlacement; 
  private Text captionTextTraits;
  // Card Text Objects
  [SerializeField]
  private Text captionName;
  [SerializeField]
  private Text captionClass;
  [SerializeField]
  private TextFitter captionDescription;

  // Status
  private bool initialised;
  public CardView[] LinkedViews;
  // Model
  private CardModel model;
  public void Awake() {
    // Caches components found in children; captionPlacement and captionTraits must be assigned on
    // the prefab before Awake runs.
    canvas = GetComponentInChildren<Canvas>();
    group = GetComponentInChildren<CanvasGroup>();
    meshRenderer = GetComponentInChildren<MeshRenderer>();
    animator = GetComponentInChildren<Animator>();
    captionTextPlacement = captionPlacement.GetComponentInChildren<Text>();
    captionTextTraits = captionTraits.GetComponentInChildren<Text>();
  }

  public virtual void Start() {
    LinkedViews = new CardView[4];
    ResetNavigationLinks();

    // A card without a model by Start hides itself; SwitchModel reactivates it when a model
    // arrives.
    if (model == null) {
      gameObject.SetActive(false);
    }
  }

  private List<ICardPropertyOverlay> cardPropertyOverlays = new List<ICardPropertyOverlay>();

  public CardModel Model {
    get {
      return model;
    }
    set {
      SwitchModel(value);
    }
  }

  protected virtual void SwitchModel(CardModel to) {
    // Reassigning the same model does nothing, so it does not force a rebuild.
    if (model != to) {
      // Detaching from the old model first stops its dictionary changes from rebuilding this view
      // after the switch.
      if (model != null) {
        model.intProperties.onAdd -= AddRemovePropertiesHandler<int>;
        model.intProperties.onRemove -= AddRemovePropertiesHandler<int>;
        model.floatProperties.onAdd -= AddRemovePropertiesHandler<float>;
        model.floatProperties.onRemove -= AddRemovePropertiesHandler<float>;
        model.stringProperties.onAdd -= AddRemovePropertiesHandler<string>;
        model.stringProperties.onRemove -= AddRemovePropertiesHandler<string>;
      }
      
      model = to;
      if (model != null) {
        // Activated before the icons are built so the view is live when the slots are filled.
        gameObject.SetActive(true);
        model.intProperties.onAdd += AddRemovePropertiesHandler<int>;
        model.intProperties.onRemove += AddRemovePropertiesHandler<int>;
        model.floatProperties.onAdd += AddRemovePropertiesHandler<float>;
        model.floatProperties.onRemove += AddRemovePropertiesHandler<float>;
        model.stringProperties.onAdd += AddRemovePropertiesHandler<string>;
        model.stringProperties.onRemove += AddRemovePropertiesHandler<string>;
        
        SetUpIcons();
        
        // Resources.Load returns null when nothing matches the path in model.CardImage, leaving
        // the mesh untextured.
        meshRenderer.material.mainTexture = Resources.Load<Texture2D>(model.CardImage);
  
      } else {
        // With no model the overlays detach, the texture clears and the card hides; captions are
        // then cleared below in either branch.
        ResetIcons();
        meshRenderer.material.mainTexture = null;
        gameObject.SetActive(false);
      }
      ResetCaptions();
    }
  }

  public Texture2D CardTexture {
    get {
      // Returns null if the current main texture is not a Texture2D.
      return meshRenderer.material.mainTexture as Texture2D;
    }
    set {
      meshRenderer.material.mainTexture = value;
    }
  }

  #endregion Model/View Models
  #region Animation
  protected void SetAlpha(float alpha, Color baseColour) {
    Color colour = baseColour;
    colour.a = alpha;
    meshRenderer.material.color = colour;
    // Exactly zero hides the renderer and the caption group entirely; any other value such as 0.5
    // keeps both visible at that opacity.
    meshRenderer.enabled = alpha != 0;
    group.alpha = alpha;
    group.gameObject.SetActive(alpha != 0);
  }

  protected void SetAlpha(float alpha) {
    SetAlpha(alpha, Color.white);
  }
  #endregion Animation
  #region Update Captions
  protected void ResetCaptions() {
    if (model == null) {
      SetPlacementText(null);
      SetTraitsText(null);
      captionName.text = null;
      captionClass.text = null;
      captionDescription.UnformattedText = null;
    } else {
      SetPlacementText(model.GetPlacementText());
      SetTraitsText(model.GetTraitsText());

      // Cards of class Null hide the name, class and description blocks, while placement and
      // traits still show if their text is not null.
      if (model.CardClass == CardClass.Null) {
        captionName.text = null;
        captionClass.text = null; 
        captionDescription.UnformattedText = null;

        captionName.transform.parent.gameObject.SetActive(false);
        captionClass.transform.parent.gameObject.SetActive(false);
        captionDescription.gameObject.SetActive(false);
      } else {
        captionName.transform.parent.gameObject.SetActive(true);
        captionClass.transform.parent.gameObject.SetActive(true);
        captionDescription.gameObject.SetActive(true);

        captionName.text = model.Title;
        captionClass.text = model.DrawableClass;
        captionDescription.UnformattedText = model.Description;
      }
    }
  }
  private void SetPlacementText(string text) {
    // Only null hides the caption; an empty string keeps it visible with no text.
    captionPlacement.SetActive(text != null);
    captionTextPlacement.text = text;
  }

  private void SetTraitsText(string text) {
    captionTraits.SetActive(text != null);
    captionTextTraits.text = text;
  }
  #endregion Update Captions

  // Handy OnBecameVisible/Invisible methods.
  private void OnBecameVisible() {
    // Unity calls these when the renderer enters or leaves any camera's view, so the canvas is
    // only active while the card can be seen.
    canvas.gameObject.SetActive(true);
  }
  private void OnBecameInvisible() {
    canvas.gameObject.SetActive(false);
  }
}
