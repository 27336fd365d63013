// This enum describes the possible values for factions
public enum Faction
{
    Enemy = 0,
    Player = 1,
    Neutral = 2,
    /// <summary>
    /// COUNT must stay last and equal the number of factions above it.
    /// </summary>
    COUNT = 3
};
