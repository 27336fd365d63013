/// <summary>
/// Activity result codes: OK is -1, cancelled 0, first-user 1.
/// </summary>
public enum AdroidActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1,
}
