/// <summary>
/// Declares enums for purchase outcomes, connection state, turn-based and real-time match states,
/// quests, packet reliability and analytics hits. None of them holds any logic.
/// </summary>
public enum InAppPurchaseState {
	Purchased,
	Failed,
	Deferred,
	Restored
}

public enum GooglePurchaseState {
	PURCHASED,
	CANCELED,
	REFUNDED
}
public enum UM_ConnectionState {
	UNDEFINED,
	CONNECTING,
	CONNECTED,
	DISCONNECTED
}
public enum GP_TBM_MatchStatus {
	MATCH_STATUS_AUTO_MATCHING,
	MATCH_STATUS_ACTIVE,
	MATCH_STATUS_COMPLETE,
	MATCH_STATUS_EXPIRED,
	MATCH_STATUS_CANCELED
}

public enum GP_TBM_MatchTurnStatus {
	MATCH_TURN_STATUS_INVITED,
	MATCH_TURN_STATUS_MY_TURN,
	MATCH_TURN_STATUS_THEIR_TURN,
	MATCH_TURN_STATUS_COMPLETE
}

public enum GP_InvitationType {
	/// <summary>
	/// Explicit values fix each member's integer, so reordering these members would not change
	/// their numbers, unlike the implicitly numbered enums above.
	/// </summary>
	INVITATION_TYPE_REAL_TIME = 0,
	INVITATION_TYPE_TURN_BASED = 1
}

public enum GP_RTM_ParticipantStatus
{
	STATUS_NOT_INVITED_YET = 0,
	STATUS_INVITED = 1,
	STATUS_JOINED = 2,
	STATUS_DECLINED = 3,
	STATUS_LEFT = 4,
	STATUS_FINISHED = 5,
	STATUS_UNRESPONSIVE = 6
}

public enum GP_RTM_RoomStatus
{
	/// <summary>
	/// ROOM_VARIANT_DEFAULT takes -1, below the zero-based statuses, so it never collides with
	/// them.
	/// </summary>
	ROOM_VARIANT_DEFAULT = -1,
	ROOM_STATUS_INVITING = 0,
	ROOM_STATUS_AUTO_MATCHING = 1,
	ROOM_STATUS_CONNECTING = 2,
	ROOM_STATUS_ACTIVE = 3
}

public enum GP_RTM_MessageType
{
	Reliable,
	Unreliable
}


public enum GP_QuestState {
			/// <summary>
			/// Numbering starts at 1, so default(GP_QuestState), which is 0, matches no named
			/// member.
			/// </summary>
			STATE_UPCOMING = 1,
			STATE_OPEN = 2,
			STATE_ACCEPTED = 3,
			STATE_COMPLETED = 4,
			STATE_EXPIRED = 5,
			STATE_FAILED = 6
}

public enum GP_QuestSortOrder {
			SORT_ORDER_RECENTLY_UPDATED_FIRST = 0,
			SORT_ORDER_ENDING_SOON_FIRST = 1
}


public enum GP_RTM_PackageType
{
	RELIABLE = 0x00,
	UNRELIABLE = 0x01
}

public enum GP_TBM_MatchesSortOrder
{
	SORT_ORDER_MOST_RECENT_FIRST = 0,
	SORT_ORDER_SOCIAL_AGGREGATION = 1
}


public enum GoogleAnalyticsHitType {
	PAGEVIEW,
	APPVIEW,
	EVENT,
	TRANSACTION,
	ITEM,
	SOCIAL,
	EXCEPTION,
	TIMING
}

public enum GoogleGender {
	Unknown,
	Male,
	Female
}
