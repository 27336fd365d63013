using UnityEngine;

// This enum describes the possible outcomes to a Duel
public enum DuelOutcome
{
    /// <summary>
    /// None is 0, so a fresh outcome reads as None.
    /// </summary>
    None,
    Win,
    Lose,
    Retreat,
    Draw,
}
