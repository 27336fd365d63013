/// <summary>
/// Duel state_ player turn end.
/// </summary>
public class TutorialDuelState_PlayerTurnEnd : DuelState_PlayerTurnEnd
{
	/// <summary>
	/// Called when to control.
	/// </summary>
	public override void OnTakeFocus()
	{
		// The tutorial is notified before the base state logic runs.
		DuelTutorial.CurrentCast.HandleEnterDuelState(Name);

		base.OnTakeFocus();
	}
}
