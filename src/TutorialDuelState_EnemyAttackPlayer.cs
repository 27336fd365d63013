/// <summary>
/// Tutorial duel state_ enemy attack player.
/// </summary>
public class TutorialDuelState_EnemyAttackPlayer : DuelState_EnemyAttackPlayer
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
