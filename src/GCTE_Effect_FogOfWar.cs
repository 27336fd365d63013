/// <summary>
/// Raises the AP cost of each player Gun on the board by one and tags it "fogged". Disabling
/// removes the tag and the extra cost. The tag stops a gun from being raised twice when OnUse runs
/// again, and it tells Remove which guns to restore.
/// </summary>
internal class GCTE_Effect_FogOfWar : CardTrait
{
	private CardModel.CardEvent _onUse;

	public GCTE_Effect_FogOfWar()
	{
		_onUse = OnUse;
		Name = "FogOfWar";
		ShowName = true;
	}

	public void OnUse()
	{
		foreach (CardModel activeCard in Duel.Current.ActiveCards)
		{
			// Guns whose cost is already above base, e.g. apCost 3 on base 2, are skipped, so the
			// fog never adds to another increase.
			if (
				activeCard.Faction != Faction.Player
				|| activeCard.InternalClassName != "Gun"
				|| activeCard.intProperties["apCost"].Value
					> activeCard.intProperties["apCost"].BaseValue
				|| activeCard.stringProperties.ContainsKey("fogged")
			)
			{
				continue;
			}
			activeCard.intProperties["apCost"].Value++;
			activeCard.stringProperties.Add(
				"fogged",
				new CardProperty<string>(string.Empty)
			);
		}
	}

	private void Remove()
	{
		foreach (CardModel activeCard in Duel.Current.ActiveCards)
		{
			if (
				activeCard.Faction != Faction.Player
				|| activeCard.InternalClassName != "Gun"
				|| !activeCard.stringProperties.ContainsKey("fogged")
			)
			{
				continue;
			}
			activeCard.intProperties["apCost"].Value--;
			activeCard.stringProperties.Remove("fogged");
		}
	}

	protected override void Enable()
	{
		base.Enable();
		Model.OnUse += _onUse;
		// Applies the fog as soon as the trait is enabled, not only on later uses.
		OnUse();
	}

	protected override void Disable()
	{
		base.Disable();
		Model.OnUse -= _onUse;
		Remove();
	}
}
