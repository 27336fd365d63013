/// <summary>
/// Collection scopes: GLOBAL 0 and FRIENDS 1, unlike GK_CollectionType.
/// </summary>
public enum GPCollectionType {
	GLOBAL,
	FRIENDS
}
