/// <summary>
/// Duel state_ opponent turn.
/// </summary>
public class TutorialDuelState_EnemyTurn : DuelState_EnemyTurn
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
