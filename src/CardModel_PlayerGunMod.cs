/// <summary>
/// Deployed mod card for guns: DoMod adds its apMod to the gun's apCost and its attack and ammo to
/// the gun's matching properties, each only when the mod has that property, and UndoMod subtracts
/// the same amounts. Once placed, its own apCost becomes zero.
/// </summary>
public class CardModel_PlayerGunMod : CardModel_Player
{
	public int APModifier
	{
		get;
		private set;
	}

	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		base.IsDeployed = true;
		base.IsTargeted = false;
		this.InternalClassName = "GunMod";
		this.DrawableSuperClass = "Gun Mods";
	}

	private void OnPlaceMod(CardModel model)
	{
		// The base OnPlace handler has already deducted AP by now, so zeroing affects only later
		// cost checks and the placement text.
		this.intProperties["apCost"].Value = 0;
	}

	private void DoModGun(CardModel model)
	{
		if (this.intProperties.ContainsKey("apMod"))
		{
			// Base and current values both move, so the cost change lasts: apCost 2 with apMod -1
			// becomes 1 in both.
			model.intProperties["apCost"].BaseValue += this.intProperties["apMod"].Value;
			model.intProperties["apCost"].Value += this.intProperties["apMod"].Value;
		}
		if (this.intProperties.ContainsKey("attack"))
		{
			model.intProperties["attack"].BaseValue += this.intProperties["attack"].Value;
			model.intProperties["attack"].Value += this.intProperties["attack"].Value;
		}
		if (this.intProperties.ContainsKey("ammo"))
		{
			// Raising ammo here can let an empty gun pass the ammo traits' targeting test again.
			model.intProperties["ammo"].BaseValue += this.intProperties["ammo"].Value;
			model.intProperties["ammo"].Value += this.intProperties["ammo"].Value;
		}
	}

	private void UndoModGun(CardModel model)
	{
		if (this.intProperties.ContainsKey("apMod"))
		{
			model.intProperties["apCost"].BaseValue -= this.intProperties["apMod"].Value;
			model.intProperties["apCost"].Value -= this.intProperties["apMod"].Value;
		}
		if (this.intProperties.ContainsKey("attack"))
		{
			model.intProperties["attack"].BaseValue -= this.intProperties["attack"].Value;
			model.intProperties["attack"].Value -= this.intProperties["attack"].Value;
		}
		if (this.intProperties.ContainsKey("ammo"))
		{
			model.intProperties["ammo"].BaseValue -= this.intProperties["ammo"].Value;
			model.intProperties["ammo"].Value -= this.intProperties["ammo"].Value;
		}
	}

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		this.OnPlace += this.OnPlaceMod;
		this.DoMod += this.DoModGun;
		this.UndoMod += this.UndoModGun;
	}
}
