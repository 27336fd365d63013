using UnityEngine;
 



/// <summary>
/// Accepted is 0, so an unset response reads as accepted; NoAnswer is 5.
/// </summary>
public enum GK_InviteRecipientResponse {
	
	/** The recipient accepted a game invitation. */
	Accepted,
	/** The recipient declined a game invitation. */
	Declined,
	/** The recipient could not be invited due to a known error—i.e. an account related issue such as age requirement or parental controls. */
	Failed,
	/** The recipient was running an incompatible version of the game. */
	Incompatible,
	/** A player received your game invitation, but was unable to connect to a match.*/
	UnableToConnect,
	/** A player did not respond to the invitation. */
	NoAnswer
}
