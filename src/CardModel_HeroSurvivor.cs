/// <summary>
/// Player-faction hero card that, at each turn end, adds its optional drawMod value to the duel's
/// player draw modifier. Without a drawMod property it has no turn-end effect.
/// </summary>
public class CardModel_HeroSurvivor : CardModel_Hero
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		this.InternalClassName = "Survivor";
		this.DrawableSuperClass = "Survivors";
		this.Faction = global::Faction.Player;
	}

	private void ModDraw()
	{
		if (this.intProperties.ContainsKey("drawMod"))
		{
			Duel.Current.PlayerDrawModifier += this.intProperties["drawMod"].Value;
		}
	}

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		base.OnTurnEnd += this.ModDraw;
	}
}
