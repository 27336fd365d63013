/// <summary>
/// Duel state_ AI sort.
/// </summary>
public class TutorialDuelState_EnemySort : DuelState_EnemySort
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
