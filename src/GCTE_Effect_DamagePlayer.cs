/// <summary>
/// On use, lowers the duel's player health by this card's "attack" property, or by 1 when the card
/// has none; Enable and Disable add and remove that handler on Model.
/// </summary>
internal class GCTE_Effect_DamagePlayer : CardTrait
{
	private CardModel.CardEvent _onUse;

	public GCTE_Effect_DamagePlayer()
	{
		_onUse = OnUse;
		Name = "DamagePlayer";
	}

	public void OnUse()
	{
		int damage = 1;
		if (Model.intProperties.ContainsKey("attack"))
		{
			damage = Model.intProperties["attack"].Value;
		}
		Duel.Current.PlayerHealth.Value -= damage;
	}

	protected override void Enable()
	{
		base.Enable();
		Model.OnUse += _onUse;
	}

	protected override void Disable()
	{
		base.Disable();
		Model.OnUse -= _onUse;
	}
}
