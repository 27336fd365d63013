/// <summary>
/// Deployed, targeted and important player card that adds an attackType string property, defaulting
/// to "default", before base initialisation runs.
/// </summary>
public class CardModel_PlayerGun : CardModel_Player
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		base.IsDeployed = true;
		base.IsTargeted = true;
		base.IsImportant = true;
		this.InternalClassName = "Gun";
		this.DrawableSuperClass = "Guns";
	}

	private void _onPlace(CardModel target)
	{
	}

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		base.OnPlace += this._onPlace;
	}

	public override void Initialise(Card card_file)
	{
		this.stringProperties.Add("attackType", new CardProperty<string>("default"));
		base.Initialise(card_file);
	}
}
