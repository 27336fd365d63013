/*
 * Participant statuses implicitly numbered 0 to 5, Unknown first.
 */
using UnityEngine;

public enum GK_TurnBasedParticipantStatus {
	
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
	
}
