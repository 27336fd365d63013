/// <summary>
/// Targeted, non-deployed player card that adds a string property AttackType, defaulting to
/// "default", before base initialisation runs.
/// </summary>
public class CardModel_PlayerMelee : CardModel_Player
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		base.IsTargeted = true;
		base.IsDeployed = false;
		base.IsImportant = true;
		this.InternalClassName = "Melee";
		this.DrawableSuperClass = "Melee Weapons";
	}

	public override void Initialise(Card card_file)
	{
		this.stringProperties.Add("AttackType", new CardProperty<string>("default"));
		base.Initialise(card_file);
	}
}
