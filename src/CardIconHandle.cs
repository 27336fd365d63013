using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

// This class is an enum of the handles to the card icons
public enum CardIconHandle
{
    /// <summary>
    /// None is last, so the default value is Health, not None.
    /// </summary>
    Health,
    Armour,
    Attack,
    Scoped,
    Highlight,
    Stack,
    Ammo,
    Dice,
    AP,
    Acid,
    Poison,
    Explosive,
    None,
}
