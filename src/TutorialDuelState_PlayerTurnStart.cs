/// <summary>
/// Duel state_ player turn start.
/// </summary>
public class TutorialDuelState_PlayerTurnStart : DuelState_PlayerTurnStart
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
