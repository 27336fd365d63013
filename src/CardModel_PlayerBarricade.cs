/// <summary>
/// Deployed, untargeted player card that loses health by the damage of each fight in which it is
/// attacked.
/// </summary>
public class CardModel_PlayerBarricade : CardModel_Player
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		base.IsDeployed = true;
		base.IsTargeted = false;
		this.InternalClassName = "Barricade";
		this.DrawableSuperClass = "Barricades";
	}

	private void _onPlace(CardModel target)
	{
	}

	private void _onTurnStart()
	{
	}

	private void _doDefend(Fight fight)
	{
	}

	private void _onAttacked(Fight fight)
	{
		// Zero or negative damage is ignored, so an attack never raises health. Health can fall
		// below zero, since nothing here clamps it.
		if (fight.Damage > 0)
		{
			this.intProperties["health"].Value -= fight.Damage;
		}
	}

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		base.OnTurnStart += this._onTurnStart;
		base.DoDefend += this._doDefend;
		base.OnAttacked += this._onAttacked;
		base.OnPlace += this._onPlace;
	}
}
