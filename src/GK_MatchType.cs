/*
 * Match kinds with explicit values: TurnBased 0, RealTime 1.
 */
using UnityEngine;

public enum GK_MatchType {
	
	
	TurnBased								= 0,
	RealTime								= 1
	
}
