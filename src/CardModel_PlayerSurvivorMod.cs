/// <summary>
/// Deployed mod card for survivors: DoMod adds apMod to the target's current apAvailable and folds
/// drawMod into the target's drawMod, and UndoMod reverses both. Once placed, its own apCost
/// becomes zero.
/// </summary>
public class CardModel_PlayerSurvivorMod : CardModel_Player
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		base.IsDeployed = true;
		base.IsTargeted = false;
		this.InternalClassName = "SurvivorMod";
		this.DrawableSuperClass = "Survivor Mods";
	}

	private void OnPlaceMod(CardModel model)
	{
		this.intProperties["apCost"].Value = 0;
	}

	private void DoModSurvivor(CardModel model)
	{
		if (this.intProperties.ContainsKey("apMod"))
		{
			// Only the current value moves here, unlike the barricade and gun mods, which shift
			// the base value too.
			model.intProperties["apAvailable"].Value += this.intProperties["apMod"].Value;
		}
		if (this.intProperties.ContainsKey("drawMod"))
		{
			// A target without drawMod gets a new one holding this mod's value, so two mods of 1
			// give 1, then 2.
			if (!model.intProperties.ContainsKey("drawMod"))
			{
				model.intProperties.Add("drawMod", new CardProperty<int>(this.intProperties["drawMod"].Value, CardIconHandle.Stack));
			}
			else
			{
				model.intProperties["drawMod"].Value += this.intProperties["drawMod"].Value;
			}
		}
	}

	private void UndoModSurvivor(CardModel model)
	{
		if (this.intProperties.ContainsKey("apMod"))
		{
			model.intProperties["apAvailable"].Value -= this.intProperties["apMod"].Value;
		}
		if (this.intProperties.ContainsKey("drawMod"))
		{
			model.intProperties["drawMod"].Value -= this.intProperties["drawMod"].Value;
			// Removing the entry at zero leaves the target with no drawMod, so ContainsKey checks
			// such as the survivor hero's no longer find it.
			if (model.intProperties["drawMod"].Value == 0)
			{
				model.intProperties.Remove("drawMod");
			}
		}
	}

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		this.OnPlace += this.OnPlaceMod;
		this.DoMod += this.DoModSurvivor;
		this.UndoMod += this.UndoModSurvivor;
	}
}
