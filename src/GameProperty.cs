using System.Collections.Generic;

/// <summary>
/// A value that reports each change. Value starts at the base value, and Reset returns to it.
/// </summary>
public class GameProperty<T> {
	T value;

	public event PropertyChangeHandler<T> OnPropertyChange;

	public GameProperty (T value) {
		BaseValue = value;
		this.value = value;
	}

	public T BaseValue { get; set; }

	/// <summary>
	/// Setting an equal value raises no event.
	/// </summary>
	public T Value {
		get { return value; }
		set {
			if (!EqualityComparer<T>.Default.Equals (this.value, value)) {
				T old = this.value;
				this.value = value;
				if (OnPropertyChange != null) {
					OnPropertyChange (old, value);
				}
			}
		}
	}

	public void Reset () {
		Value = BaseValue;
	}
}
