/*
 * Match statuses with explicit values; Unknown 0 through Matching 3.
 */
using UnityEngine;

public enum GK_TurnBasedMatchStatus {
	
	
	
	Unknown									= 0,
	Open									= 1,
	Ended									= 2,
	Matching 								= 3
	
	
}
