/// <summary>
/// Player card flagged as targeted and important that keeps the base player class names.
/// </summary>
public class CardModel_PlayerInstantTargeted : CardModel_Player
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		base.IsTargeted = true;
		base.IsImportant = true;
	}
}
