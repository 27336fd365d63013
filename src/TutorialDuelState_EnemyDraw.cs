/// <summary>
/// Duel state_ opponent draw cards.
/// </summary>
public class TutorialDuelState_EnemyDraw : DuelState
{
	/// <summary>
	/// Initializes a new instance of the TutorialDuelState_EnemyDraw class.
	/// </summary>
	public TutorialDuelState_EnemyDraw() : base()
	{
		Name = "EnemyDraw";
		ControllingFaction = Faction.Enemy;
		Next = "PlayerTurn";
	}

	/// <summary>
	/// Called when to control.
	/// </summary>
	public override void OnTakeFocus()
	{
		DuelTutorial.CurrentCast.HandleEnterDuelState(Name);

		CardModel[] drawn;
		// Draws up to the scripted hand size plus any modifier. For example, a draw count of 5, a
		// modifier of 1 and 4 cards in hand gives 2. The modifier is used once, then reset.
		int count = DuelTutorial.CurrentCast.GetDrawCount() + Duel.Current.EnemyDrawModifier - Duel.Current.Factions[Faction.Enemy].Hand.Count;
		Duel.Current.EnemyDrawModifier = 0;
		if (count > 0)
		{
			int numDrawn = Duel.Current.DrawCardsToHand(count, out drawn, Faction.Enemy);
			if (numDrawn == 0)
			{
				// Nothing was drawn, so the state ends at once without showing the draw display.
				Complete = true;
			}
			else
			{
				// Duel conditions are checked before the drawn cards are shown, so an end
				// condition reached by drawing takes effect.
				DuelManager.Instance.DuelAction_CheckDuelConditions();

				DrawController.Current.Show(drawn, ShowCardsComplete);
			}
		}
		else
		{
			Complete = true;
		}

		base.OnTakeFocus();
	}

	/// <summary>
	/// Called when losing focus.
	/// </summary>
	public override void OnLoseFocus()
	{
		// Notify the enemy's active cards that the turn has ended.
		foreach (CardModel card in Duel.Current.ActiveCards)
		{
			if (card.Faction == Faction.Enemy)
			{
				card.OnTurnEnd();
			}
		}

		base.OnLoseFocus();
	}

	/// <summary>
	/// Shows the cards complete.
	/// </summary>
	private void ShowCardsComplete()
	{
		Complete = true;
	}
}
