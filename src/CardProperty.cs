/*
 * Adds a card icon handle to a GameProperty value, defaulting to CardIconHandle.None.
 */
using UnityEngine;

public class CardProperty<T> : GameProperty<T>
{
    public CardIconHandle icon;

    public CardProperty(T value, CardIconHandle icon) : base(value)
    {
        this.icon = icon;
    }
    public CardProperty(T value) : base(value)
    {
        this.icon = CardIconHandle.None;
    }
}
