/*
 * GLOBAL is listed first but holds 1; FRIENDS is 0.
 */
using UnityEngine;

public enum GK_CollectionType {
	GLOBAL = 1,
	FRIENDS = 0
}
