/*
 * Tops up the player's hand to five cards plus a one-shot draw modifier, clearing the modifier
 * first. It completes when the draw display calls back, or at once when nothing is drawn, and then
 * passes to PlayerTurnStart.
 */
using UnityEngine;

public class DuelState_PlayerDraw : DuelState
{
	CardModel[] _drawn;
	int _numDrawn;

	public DuelState_PlayerDraw()
	{
		Name = "PlayerDraw";
		ControllingFaction = Faction.Player;
		Next = "PlayerTurnStart";
		DefaultUIState = "none";
	}

	public override void OnTakeFocus()
	{
		_drawn = null;
		// For example, a modifier of -1 with 2 cards in hand draws 5 - 1 - 2 = 2; zero or less
		// skips the draw.
		int targetHand = (5 + Duel.Current.PlayerDrawModifier) - Duel.Current.Factions[Faction.Player].Hand.Count;

		Duel.Current.PlayerDrawModifier = 0;

		if (targetHand > 0)
		{
			// Draw cards.
			_numDrawn = Duel.Current.DrawCardsToHand(targetHand, out _drawn, Faction.Player);
			if (_numDrawn == 0)
			{
				// didn't draw any cards, complete straight away
				Complete = true;
			}
			else
			{
                DuelManager.Instance.DuelAction_CheckDuelConditions();
				DrawController.Current.Show(_drawn, ShowCardsComplete);
			}
		}
		else
		{
			// No cards to be drawn.
			Complete = true;
		}

		base.OnTakeFocus();
	}
	
	void ShowCardsComplete()
	{
		Complete = true;
	}
}
