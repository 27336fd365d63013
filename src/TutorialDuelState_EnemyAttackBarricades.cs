/// <summary>
/// Tutorial duel state_ enemy attack barricades.
/// </summary>
public class TutorialDuelState_EnemyAttackBarricades : DuelState_EnemyAttackBarricades
{
	/// <summary>
	/// Called when to control.
	/// </summary>
	public override void OnTakeFocus()
	{
		// The tutorial is told about the state before the base state runs, so scripted steps can
		// react first.
		DuelTutorial.CurrentCast.HandleEnterDuelState(Name);

		base.OnTakeFocus();
	}
}
