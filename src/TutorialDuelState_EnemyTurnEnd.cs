/// <summary>
/// Duel state_ AI turn end.
/// </summary>
public class TutorialDuelState_EnemyTurnEnd : DuelState_EnemyTurnEnd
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
