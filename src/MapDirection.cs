/// <summary>
/// Where an offscreen location lies. None is 0; the eight directions are 1 to 8 and index the
/// offscreen marker's arrows from 0, in this order.
/// </summary>
public enum MapDirection
{
	None,
	North,
	NorthEast,
	East,
	SouthEast,
	South,
	SouthWest,
	West,
	NorthWest
}
