/*
 * Starts each player turn by switching fast-forward off, resetting Complete and adding one to the
 * turn count. It then completes on the first Update and passes to PlayerDraw.
 */
using UnityEngine;

public class DuelState_PlayerTurn : DuelState
{
	public DuelState_PlayerTurn()
	{
		Name = "PlayerTurn";
		ControllingFaction = Faction.Player;
		Next = "PlayerDraw";
		DefaultUIState = "none";
	}

	public override void OnTakeFocus()
	{
		DuelManager.Instance.FastForward = false;
		Complete = false;
		Duel.Current.TurnCount++;

		base.OnTakeFocus();
	}

	public override void OnLoseFocus()
	{
		base.OnLoseFocus();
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
