/*
 * Card is a ScriptableObject data asset with no behaviour of its own, holding a card's texts,
 * class, behaviour handle, texture asset path and trait handle arrays. It also holds three arrays
 * of named custom int, float and string properties, each optionally tagged with an icon.
 * PropertyIcon pairs an icon handle with a priority and a sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomIntProperty
{
    public int value;
    public string name = "name";
    /// <summary>
    /// Left as CardIconHandle.None unless set, as in the float and string variants.
    /// </summary>
    public CardIconHandle icon = CardIconHandle.None;
}
[Serializable]
public class CustomFloatProperty
{
    public float value;
    public string name = "name";
    public CardIconHandle icon = CardIconHandle.None;
}
[Serializable]
public class CustomStringProperty
{
    public string value;
    public string name = "name";
    public CardIconHandle icon = CardIconHandle.None;
}

[Serializable]
public class PropertyIcon
{
    public CardIconHandle icon;
    public int priority;
    public Sprite sprite;
}

public class Card : ScriptableObject
{
    public int handle;

    // static techincal stuff

    public string title;
    public string simpleTitle;
    public string simpleClass;
    public string drawableClass;
    public string description;

    public CardClass cardClass;
    public CardBehaviourHandle behaviour;

    /// <summary>
    /// The texture is stored as a path string, not a Texture2D; the attribute tags it with the
    /// asset type and "png".
    /// </summary>
    [UnityAsset(typeof(Texture2D), "png")]
    public string texture;

    // static properties defined by markup
    public CardTraitHandle[] traits;
    public CardTraitHandle[] additiveTraits;
    public CardTraitHandle[] subtractiveTraits;

    public CustomIntProperty[] customIntProperties;
    public CustomFloatProperty[] customFloatProperties;
    public CustomStringProperty[] customStringProperties;
}
