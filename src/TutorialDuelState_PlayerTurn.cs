/// <summary>
/// Duel state_ player turn.
/// </summary>
public class TutorialDuelState_PlayerTurn : DuelState_PlayerTurn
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
