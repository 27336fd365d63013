/// <summary>
/// Achievement states implicitly 0 to 2, STATE_UNLOCKED being 0.
/// </summary>
public enum GPAchievementState {
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN
};
