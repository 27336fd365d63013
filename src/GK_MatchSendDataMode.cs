/*
 * Send modes: RELIABLE is 0, the default, UNRELIABLE 1.
 */
using UnityEngine;

public enum GK_MatchSendDataMode {
	
	RELIABLE,
	UNRELIABLE
	
}
