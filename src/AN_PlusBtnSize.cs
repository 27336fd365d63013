/// <summary>
/// Four plus-button sizes, implicitly numbered 0 to 3.
/// </summary>
public enum AN_PlusBtnSize {
	SIZE_SMALL,
	SIZE_MEDIUM,
	SIZE_TALL,
	SIZE_STANDARD
}
