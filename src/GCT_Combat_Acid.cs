/// <summary>
/// Gives this card an "acid" tag. On each attack, it adds the GCT_Effect_Acid trait to the defender
/// unless the defender already carries an "acid" property. Disable removes both the handler and the
/// tag.
/// </summary>
internal class GCT_Combat_Acid : CardTrait
{
	private CardModel.CombatEvent _onAttack;

	public GCT_Combat_Acid()
	{
		_onAttack = OnAttack;
		Name = "Acid";
		ShowName = true;
	}

	public void OnAttack(Fight fight)
	{
		if (!fight.Defender.stringProperties.ContainsKey("acid"))
		{
			fight.Defender.traits.Add(CardTraitHandle.GCT_Effect_Acid);
		}
	}

	protected override void Enable()
	{
		base.Enable();
		Model.DoAttack += _onAttack;
		Model.stringProperties.Add(
			"acid",
			new CardProperty<string>(
				string.Empty,
				CardIconHandle.Acid
			)
		);
	}

	protected override void Disable()
	{
		base.Disable();
		Model.DoAttack -= _onAttack;
		Model.stringProperties.Remove("acid");
	}
}
