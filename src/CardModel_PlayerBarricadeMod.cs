/// <summary>
/// Deployed mod card for barricades: DoMod raises the target's armour and health by the mod's own
/// values, and UndoMod takes the same amounts back. Once placed, its own apCost becomes zero.
/// </summary>
public class CardModel_PlayerBarricadeMod : CardModel_Player
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		base.IsDeployed = true;
		base.IsTargeted = false;
		this.InternalClassName = "BarricadeMod";
		this.DrawableSuperClass = "Barricade Mods";
	}

	private void OnPlaceMod(CardModel model)
	{
		// Runs after the base OnPlace handler has deducted AP, so the cost is paid once;
		// afterwards GetPlacementText returns null.
		this.intProperties["apCost"].Value = 0;
	}

	private void DoModBarricade(CardModel model)
	{
		if (this.intProperties.ContainsKey("armour"))
		{
			// Base and current values shift together, so damage already taken is kept: health base
			// 5 and value 3 with a +2 mod become 7 and 5.
			model.intProperties["armour"].BaseValue += this.intProperties["armour"].Value;
			model.intProperties["armour"].Value += this.intProperties["armour"].Value;
		}
		if (this.intProperties.ContainsKey("health"))
		{
			model.intProperties["health"].BaseValue += this.intProperties["health"].Value;
			model.intProperties["health"].Value += this.intProperties["health"].Value;
		}
	}

	private void UndoModBarricade(CardModel model)
	{
		// Exact reversal needs the mod's values to be unchanged since DoMod.
		if (this.intProperties.ContainsKey("armour"))
		{
			model.intProperties["armour"].BaseValue -= this.intProperties["armour"].Value;
			model.intProperties["armour"].Value -= this.intProperties["armour"].Value;
		}
		if (this.intProperties.ContainsKey("health"))
		{
			model.intProperties["health"].BaseValue -= this.intProperties["health"].Value;
			model.intProperties["health"].Value -= this.intProperties["health"].Value;
		}
	}

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		this.OnPlace += this.OnPlaceMod;
		this.DoMod += this.DoModBarricade;
		this.UndoMod += this.UndoModBarricade;
	}
}
