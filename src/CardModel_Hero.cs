/*
 * Hero card that starts deployed on the board and cannot be targeted.
 */
using UnityEngine;

public class CardModel_Hero : CardModel
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		IsDeployed = true;
		IsCurrentlyDeployed = true;
        IsTargeted = false;
		
		InternalClassName = "Hero";
		DrawableSuperClass = "Hero Cards";
	}
}
