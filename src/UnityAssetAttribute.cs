using UnityEngine;
using System;

/// <summary>
/// Property attribute carrying an asset type and a file extension, "asset" by default, for a
/// property drawer to read.
/// </summary>
public class UnityAssetAttribute: PropertyAttribute
{
    public readonly Type type;
    public readonly string extension;

    public UnityAssetAttribute(Type assetType, string ext = "asset")
    {
        type = assetType;
        extension = ext;
    }
}
