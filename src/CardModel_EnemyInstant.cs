/*
 * One-shot enemy card that is not deployed or targeted and calls OnDie as soon as it is used.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CardModel_EnemyInstant : CardModel_Enemy
{
    protected override void InitialiseFlags()
    {
        base.InitialiseFlags();
        IsDeployed = false;
		IsTargeted = false;
		IsImportant = false;
		
        InternalClassName = "EnemyInstant";
        DrawableSuperClass = "Instants";
    }

    void _onUse()
    {
        OnDie();
    }

    protected override void InitialiseEventHandlers()
    {
        base.InitialiseEventHandlers();

        OnUse += _onUse;
    }
}
