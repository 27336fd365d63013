/// <summary>
/// Request types numbered from 1, so zero names no member.
/// </summary>
public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
