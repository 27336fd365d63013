/// <summary>
/// Neutral placeholder card that, when placed on a target, takes over the target's slot, joins the
/// active cards and makes the target die.
/// </summary>
public class CardModel_Null : CardModel
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		this.InternalClassName = "Null";
		this.DrawableSuperClass = "Null Cards";
		this.Faction = global::Faction.Neutral;
	}

	private void OnPlaceNullCard(CardModel target)
	{
		base.CurrentSlot = target.CurrentSlot;
		Duel.Current.ActiveCards.AddLast(this);
		// The target's slot has already been copied above, so clearing it here loses nothing.
		target.CurrentSlot = CardSlot.invalid;
		target.OnDie();
	}

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		this.OnPlace += this.OnPlaceNullCard;
	}
}
