/*
 * Enemy instant card like the plain instant, but targeted and with no handlers of its own.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CardModel_EnemyInstantTargeted : CardModel_Enemy
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		IsDeployed = false;
		IsTargeted = true;
		IsImportant = false;
		
		InternalClassName = "EnemyInstantTargeted";
		DrawableSuperClass = "Instants";
	}
}
