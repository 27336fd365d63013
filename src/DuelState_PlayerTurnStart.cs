/*
 * Prepares the player's turn. It queues player cards plus every card whose InternalClassName is
 * Barricade, in row-then-column order, and sets the player's action points. It then fires one
 * turn-start hook per Update and completes before PlayerPlay.
 */
using System.Collections.Generic;

public class DuelState_PlayerTurnStart : DuelState
{
	Queue<CardModel> _playerCards = new Queue<CardModel>();
	SlotComparer _slotComparer = new SlotComparer();

	public DuelState_PlayerTurnStart()
	{
		Name = "PlayerTurnStart";
		ControllingFaction = Faction.Player;
		Next = "PlayerPlay";
		DefaultUIState = "none";
	}

	public override void OnTakeFocus()
	{
		QueueCards();
		CalculateAP();

		base.OnTakeFocus();
	}

	public override void Update()
	{
		if (_playerCards.Count == 0)
		{
			Complete = true;
		}
		else
		{
			CardModel nextCard = _playerCards.Dequeue();
			nextCard.OnTurnStart();
		}

		base.Update();
	}

	void QueueCards()
	{
		List<CardModel> models = new List<CardModel>();

		foreach(CardModel model in Duel.Current.ActiveCards)
		{
			// Barricade cards are included whatever their faction, so they receive turn-start
			// hooks here.
			if(model.Faction == Faction.Player || model.InternalClassName == "Barricade")
			{
				models.Add(model);
			}
		}

		models.Sort(_slotComparer);

		foreach(CardModel model in models)
		{
			_playerCards.Enqueue(model);
		}
	}

	/// <summary>
	/// AP is the sum of apAvailable over the cards in the PlayerSurvivors row plus a one-shot
	/// modifier; for example, survivors with 2 and 1 and a modifier of -1 give 2. The modifier is
	/// then set to zero.
	/// </summary>
	public void CalculateAP()
	{
		int result = 0;
		
		foreach(CardModel model in Duel.Current.ActiveCards)
		{
			if(model.CurrentSlot.row == CardRow.PlayerSurvivors)
			{
				// Every card in the survivors row must be a CardModel_HeroSurvivor for this cast
				// to succeed.
				CardModel_HeroSurvivor hero = (CardModel_HeroSurvivor)model;
				result += hero.intProperties["apAvailable"].Value;
			}
		}

		Duel.Current.PlayerAP.Value = result + Duel.Current.PlayerAPModifier;
		Duel.Current.PlayerAPModifier = 0;
	}

    class SlotComparer : IComparer<CardModel>
    {
        public int Compare(CardModel x, CardModel y)
        {
			// Uses the same ordering as the turn-end sort, lower row first, but without its null
			// and invalid-slot checks.
			int result = x.CurrentSlot.column - y.CurrentSlot.column;
			result -= (10 * ((int)y.CurrentSlot.row));
			result += (10 * ((int)x.CurrentSlot.row));
			
			return result;
        }
    }
}
