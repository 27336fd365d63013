/// <summary>
/// Log levels implicitly 0 to 3, from VERBOSE up to ERROR.
/// </summary>
public enum GPLogLevel
{
	VERBOSE,
	INFO,
	WARNING,
	ERROR
};
