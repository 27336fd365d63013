/// <summary>
/// Duel state_ opponent place.
/// </summary>
public class TutorialDuelState_EnemyPlace : DuelState_EnemyPlace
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
