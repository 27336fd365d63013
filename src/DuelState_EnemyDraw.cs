/// <summary>
/// Tops up the enemy hand before the player's turn. It aims for five cards plus a one-shot draw
/// modifier, draws the shortfall, checks duel conditions, and completes when the draw display calls
/// back, or at once if nothing is drawn. On leaving, it fires the turn-end hook of each enemy
/// active card, and PlayerTurn follows.
/// </summary>
public class DuelState_EnemyDraw : DuelState
{
	public DuelState_EnemyDraw()
	{
		Name = "EnemyDraw";
		ControllingFaction = Faction.Enemy;
		Next = "PlayerTurn";
	}

	public override void OnTakeFocus()
	{
		CardModel[] drawn = null;
		// For example, a modifier of 1 with 2 cards in hand gives 5 + 1 - 2 = 4 to draw. A full
		// hand gives zero or less, so nothing is drawn.
		int targetHand = (5 + Duel.Current.EnemyDrawModifier) - Duel.Current.Factions[Faction.Enemy].Hand.Count;

		// The modifier is cleared before drawing, so it affects only this one draw.
		Duel.Current.EnemyDrawModifier = 0;

		if (targetHand > 0)
		{
			// Draw cards.
			int numDrawn = Duel.Current.DrawCardsToHand(targetHand, out drawn, Faction.Enemy);
			if (numDrawn == 0)
			{
				// didn't draw any cards, complete straight away
				Complete = true;
			}
			else
			{
				DuelManager.Instance.DuelAction_CheckDuelConditions();
				DrawController.Current.Show(drawn, ShowCardsComplete);
			}
		}
		else
		{
			// No cards to be drawn.
			Complete = true;
		}

		base.OnTakeFocus();
	}

	public override void OnLoseFocus()
	{
		foreach (CardModel model in Duel.Current.ActiveCards)
		{
			if (model.Faction == Faction.Enemy)
				model.OnTurnEnd();
		}

		base.OnLoseFocus();
	}

	void ShowCardsComplete()
	{
		Complete = true;
	}
}
