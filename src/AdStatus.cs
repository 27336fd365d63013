/// <summary>
/// Three advert states with implicit values 0, 1 and 2.
/// </summary>
public enum AdStatus
{
	Unavailable,
	Waiting,
	Available
}
