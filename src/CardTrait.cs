/// <summary>
/// Base for a card ability switched on and off; subclasses override Enable and Disable.
/// </summary>
public class CardTrait {
    private string _name = "Uninitialised";
	
	/// <summary>
    /// Gets the specific name of this trait. This is used to configure traits in the editor.
    /// </summary>
    /// <value>
    /// The specific name of this trait.
    /// </value>
    public string Name { get {
		return _name;
	} protected set {
		_name = value;
	}}

	private bool _showName;
	/// <summary>
    /// Gets or sets a value indicating whether to display the full name.
    /// </summary>
    /// <value>
    /// <c>true</c> if the full name should be displayed; otherwise, <c>false</c>.
    /// </value>
    public bool ShowName { get {
		return _showName;
	} protected set {
		_showName = value;
	}}
	
	private CardModel _model;
	/// <summary>
    /// Gets the model that the trait is attached to, or null is it is only a member of the card model's trait list.
    /// </summary>
    /// <value>
    /// The model.
    /// </value>
    protected CardModel Model { get {
		return _model;
	} private set {
		_model = value;
	}}
	
	private bool _enabled;
	/// <summary>
    /// Gets or sets a value indicating whether this <see cref="CardTrait"/> is enabled. The Enable and Disable
    /// methods are called as this update to any changes.  The basedata may want to implement a method that
    /// returns if the specific trait is available in this object's current state. This would then be used to
    /// determine if Enabled should be true or false.
    /// </summary>
    /// <value>
    /// <c>true</c> if enabled; otherwise, <c>false</c>.
    /// </value>
    public bool Enabled { get {
		return _enabled;
	} set {
		// Hooks run only on a real change; setting the current value does nothing. The flag is set
		// before the hook, so a nested set to the same value inside it is ignored.
		if (value && !_enabled) {
			_enabled = value;
			Enable ();
		} else if (!value && _enabled) {
			_enabled = value;
			Disable ();
		}
	}}
	
	/// <summary>
    /// Attaches this card trait to a CardModel. Once attached, Enable() will be called whether this trait is enabled or not.  
    /// If this card trait has been attached, it will be detached automatically before being attached again.
    /// </summary>
    /// <param name="model">The model to attach to.</param>
    public void Attach (CardModel model) {
		// Disabling first runs Disable with the old model still set, so Enable below always runs
		// once with the new model.
		Enabled = false;
		
		Model = model;
		
		Enabled = true;
	}
	
	/// <summary>
    /// Detaches this card trait.  Disable will be called if this card trait was enabled.
    /// </summary>
    public void Detach () {
		Enabled = false;
		
		// Cleared only after Disable, so Disable can still reach the model.
		Model = null;
	}
	
	/// <summary>
    /// Called when the card trait attached to a model, or when a card trait that is attached to an already
    /// initalized model is enabled.
    /// </summary>
    protected virtual void Enable () {
	}
	
	/// <summary>
    /// Called when the card trait is detached from a model, or when a card trait that is attached to an initalized
    /// model is disabled.
    /// </summary>
    protected virtual void Disable () {
	}
}
