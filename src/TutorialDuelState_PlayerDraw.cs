/// <summary>
/// Duel state_ player draw cards.
/// </summary>
public class TutorialDuelState_PlayerDraw : DuelState
{
	private CardModel[] _drawn;
	private int _numDrawn;

	/// <summary>
	/// Initializes a new instance of the TutorialDuelState_PlayerDraw class.
	/// </summary>
	public TutorialDuelState_PlayerDraw() : base()
	{
		Name = "PlayerDraw";
		ControllingFaction = Faction.Player;
		Next = "PlayerTurnStart";
		DefaultUIState = "none";
	}

	/// <summary>
	/// Called when to control.
	/// </summary>
	public override void OnTakeFocus()
	{
		DuelTutorial.CurrentCast.HandleEnterDuelState(Name);

		_drawn = null;
		
		// Same formula as the enemy draw: the scripted count plus the modifier, minus the hand
		// size. The modifier is always reset afterwards.
		int count = DuelTutorial.CurrentCast.GetDrawCount() + Duel.Current.PlayerDrawModifier - Duel.Current.Factions[Faction.Player].Hand.Count;
		Duel.Current.PlayerDrawModifier = 0;
		if (count > 0)
		{
			_numDrawn = Duel.Current.DrawCardsToHand(count, out _drawn, Faction.Player);
			if (_numDrawn == 0)
			{
				Complete = true;
			}
			else
			{
				DuelManager.Instance.DuelAction_CheckDuelConditions();

				// The state completes only when the draw display calls back.
				DrawController.Current.Show(_drawn, ShowCardsComplete);
			}
		}
		else
		{
			Complete = true;
		}
		
		base.OnTakeFocus();
	}
	
	/// <summary>
	/// Shows the cards complete.
	/// </summary>
	private void ShowCardsComplete()
	{
		Complete = true;
	}
}
