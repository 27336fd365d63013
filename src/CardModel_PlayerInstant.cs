/// <summary>
/// Non-deployed player card that dies as soon as it is used. The base handler subscribes to OnUse
/// before this one, so apCost is deducted first.
/// </summary>
public class CardModel_PlayerInstant : CardModel_Player
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		base.IsDeployed = false;
		base.IsTargeted = false;
		base.IsImportant = true;
		this.InternalClassName = "PlayerInstant";
		this.DrawableSuperClass = "Instants";
	}

	private void _onUse()
	{
		base.OnDie();
	}

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		base.OnUse += this._onUse;
	}
}
