public struct CardSlot {
	/// <summary>
	/// Sentinel for no slot; IsValid compares against its column, so keep this at -1.
	/// </summary>
	public static readonly CardSlot invalid = new CardSlot(CardRow.None, -1);
	
	public CardRow row;
	public int column;
	
	public CardSlot(CardSlot other) {
		this.row = other.row;
		this.column = other.column;
	}
	
	public CardSlot(CardRow row, int column) {
		this.row = row;
		this.column = column;
	}
	
	public bool IsValid { get {
		// Valid only with a row and a column other than -1; other negative columns still pass.
		return row != CardRow.None && column != CardSlot.invalid.column;
	}}
	
	// These are added because of the warning. The default implementations here
	// are what would be the same as default behaviour.
	public override bool Equals(object obj) {
		return base.Equals(obj);
	}
	
	public override int GetHashCode() {
		return base.GetHashCode();
	}
		
	public static bool operator == (CardSlot a, CardSlot b) {
		if (ReferenceEquals(a, b))
			return true;
		return a.row == b.row && a.column == b.column;
	}
	
	public static bool operator != (CardSlot a, CardSlot b) {
		return !(a == b);
	}
}
