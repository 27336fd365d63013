/// <summary>
/// Gives this card a "poison" tag. On each attack, it adds the GCT_Effect_Poison trait to the
/// defender unless the defender already has a "poison" property. Disable removes both the handler
/// and the tag again.
/// </summary>
internal class GCT_Combat_Poison : CardTrait
{
	private CardModel.CombatEvent _onAttack;

	public GCT_Combat_Poison()
	{
		_onAttack = OnAttack;
		Name = "Poison";
		ShowName = true;
	}

	public void OnAttack(Fight fight)
	{
		if (!fight.Defender.stringProperties.ContainsKey("poison"))
		{
			fight.Defender.traits.Add(CardTraitHandle.GCT_Effect_Poison);
		}
	}

	protected override void Enable()
	{
		base.Enable();
		Model.DoAttack += _onAttack;
		Model.stringProperties.Add(
			"poison",
			new CardProperty<string>(
				string.Empty,
				CardIconHandle.Poison
			)
		);
	}

	protected override void Disable()
	{
		base.Disable();
		Model.DoAttack -= _onAttack;
		Model.stringProperties.Remove("poison");
	}
}
