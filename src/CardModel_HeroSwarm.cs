/// <summary>
/// Enemy-faction hero card that, at each turn start, adds its optional rollMod to the duel's enemy
/// roll modifier and its optional drawMod to the enemy draw modifier. Each step is skipped when its
/// property is absent.
/// </summary>
public class CardModel_HeroSwarm : CardModel_Hero
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		this.InternalClassName = "Swarm";
		this.DrawableSuperClass = "Zombie Swarms";
		this.Faction = global::Faction.Enemy;
	}

	private void ModRolls()
	{
		if (this.intProperties.ContainsKey("rollMod"))
		{
			Duel.Current.EnemyRollModifier += this.intProperties["rollMod"].Value;
		}
	}

	private void ModDraw()
	{
		if (this.intProperties.ContainsKey("drawMod"))
		{
			Duel.Current.EnemyDrawModifier += this.intProperties["drawMod"].Value;
		}
	}

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		base.OnTurnStart += this.ModRolls;
		base.OnTurnStart += this.ModDraw;
	}
}
