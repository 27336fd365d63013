/*
 * Opens the enemy turn in one frame. It turns on fast-forward and the ffwd UI state when the
 * engine setting asks for it, and otherwise uses the zombies UI state. It then fits the table
 * camera to the extents and completes on the first Update, passing to EnemyAttackPlayer.
 */
using UnityEngine;

public class DuelState_EnemyTurn : DuelState
{
    public DuelState_EnemyTurn()
    {
        Name = "EnemyTurn";
        ControllingFaction = Faction.Enemy;
        Next = "EnemyAttackPlayer";
    }

    public override void OnTakeFocus()
    {
		if (EngineSettings.FastForwardEnemyTurns)
		{
			DuelManager.Instance.FastForward = true;
			DefaultUIState = "ffwd";
        }
		else
		{
			DefaultUIState = "zombies";
		}

		TableController.Current.cam.MoveToFitExtents();

        base.OnTakeFocus();
    }

    public override void Update()
    {
        Complete = true;
        base.Update();
    }

    void OnComplete()
    {
        Complete = true;
    }
}
