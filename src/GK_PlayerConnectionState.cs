/*
 * Connection states with explicit values; Unknown is 0, the default.
 */
using UnityEngine;

public enum GK_PlayerConnectionState {
	
	Unknown						 			= 0,
	Connected								= 1,
	Disconnected 							= 2
}
