/// <summary>
/// Base for player cards that cost action points: placing, using or targeting is allowed only while
/// the player's AP is at least the card's apCost, and placing, using and targeted use each deduct
/// apCost. Subclasses call base.InitialiseEventHandlers before adding their own handlers, so AP is
/// charged before their effects run.
/// </summary>
public class CardModel_Player : CardModel
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		this.InternalClassName = "PlayerBase";
		this.DrawableSuperClass = "Player Cards";
		this.Faction = global::Faction.Player;
	}

	private bool PlayerCanPlaceOptOut(CardModel target)
	{
		// Example: with AP 3 and apCost 2 the test passes, and a later place deducts 2, leaving 1.
		// These tests need an apCost entry, unlike GetPlacementText.
		return Duel.Current.PlayerAP.Value >= this.intProperties["apCost"].Value;
	}

	private bool PlayerCanUseOptOut()
	{
		return Duel.Current.PlayerAP.Value >= this.intProperties["apCost"].Value;
	}

	private bool PlayerCanTargetOptOut(CardModel target)
	{
		return Duel.Current.PlayerAP.Value >= this.intProperties["apCost"].Value;
	}

	private void PlayerOnPlace(CardModel target)
	{
		Duel.Current.PlayerAP.Value -= this.intProperties["apCost"].Value;
	}

	private void PlayerOnUse()
	{
		Duel.Current.PlayerAP.Value -= this.intProperties["apCost"].Value;
	}

	private void PlayerOnUseTargeted(CardModel target)
	{
		Duel.Current.PlayerAP.Value -= this.intProperties["apCost"].Value;
	}

	public override string GetPlacementText()
	{
		CardProperty<int> apCostProperty;
		int apCost = 0;
		if (this.intProperties.TryGetValue("apCost", out apCostProperty))
		{
			apCost = apCostProperty.Value;
		}
		// A missing or zero cost gives null, so free cards get no placement text.
		if (apCost == 0)
		{
			return null;
		}
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		stringBuilder.Append(apCost);
		stringBuilder.Append(" AP");
		return stringBuilder.ToString();
	}

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		this.TestCanPlaceOptOut += this.PlayerCanPlaceOptOut;
		this.TestCanTargetForCombatOptOut += this.PlayerCanTargetOptOut;
		this.TestCanUseOptOut += this.PlayerCanUseOptOut;
		this.OnPlace += this.PlayerOnPlace;
		this.OnUse += this.PlayerOnUse;
		this.OnUseTargeted += this.PlayerOnUseTargeted;
	}
}
