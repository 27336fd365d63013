/// <summary>
/// Tutorial duel state_ enemy effects.
/// </summary>
public class TutorialDuelState_EnemyEffects : DuelState_EnemyEffects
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
