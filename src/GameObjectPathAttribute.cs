using UnityEngine;
using System;

/// <summary>
/// Only stores the asset type of a field holding a Resources path. It performs no checks itself.
/// </summary>
public class GameObjectPathAttribute : PropertyAttribute
{
	public readonly Type type;

	public GameObjectPathAttribute(Type assetType)
	{
		type = assetType;
	}
}
