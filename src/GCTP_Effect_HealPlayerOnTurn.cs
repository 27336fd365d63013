/// <summary>
/// Heals the player at each turn start by this card's "heal" value, capped at maximum health. When
/// this card is applied as a mod, it also hooks the modded card's turn start and adds its heal to
/// that card's "heal" property. UndoMod reverses what DoMod did.
/// </summary>
internal class GCTP_Effect_HealPlayerOnTurn : CardTrait
{
	/// <summary>
	/// Set to true when DoMod added to an existing "heal", so UndoMod subtracts it again. Set to
	/// false when DoMod created the property, so UndoMod removes it.
	/// </summary>
	private bool hasHeal;
	private CardModel.TargetedEvent _doMod;
	private CardModel.TargetedEvent _undoMod;
	private CardModel.CardEvent _onTurnStart;

	public GCTP_Effect_HealPlayerOnTurn()
	{
		_doMod = DoMod;
		_undoMod = UndoMod;
		_onTurnStart = OnTurnStart;
		Name = "First Aid";
		ShowName = true;
	}

	public void DoMod(CardModel model)
	{
		model.OnTurnStart += _onTurnStart;
		if (model.intProperties.ContainsKey("heal"))
		{
			model.intProperties["heal"].Value += Model.intProperties["heal"].Value;
			hasHeal = true;
		}
		else
		{
			model.intProperties.Add(
				"heal",
				new CardProperty<int>(
					Model.intProperties["heal"].Value,
					CardIconHandle.Health
				)
			);
			hasHeal = false;
		}
	}

	public void UndoMod(CardModel model)
	{
		model.OnTurnStart -= _onTurnStart;
		if (hasHeal)
		{
			model.intProperties["heal"].Value -= Model.intProperties["heal"].Value;
		}
		else
		{
			model.intProperties.Remove("heal");
		}
	}

	public void OnTurnStart()
	{
		// Reads this card's own "heal", not the modded card's; e.g. heal 2 at health 9 of 10 gives
		// 11, which is clamped to 10.
		if (Model.intProperties.ContainsKey("heal"))
		{
			Duel.Current.PlayerHealth.Value += Model.intProperties["heal"].Value;
		}
		if (Duel.Current.PlayerHealth.Value > Duel.Current.PlayerMaxHealth)
		{
			Duel.Current.PlayerHealth.Value = Duel.Current.PlayerMaxHealth;
		}
	}

	protected override void Enable()
	{
		base.Enable();
		Model.OnTurnStart += _onTurnStart;
		Model.DoMod += _doMod;
		Model.UndoMod += _undoMod;
	}

	protected override void Disable()
	{
		base.Disable();
		Model.OnTurnStart -= _onTurnStart;
		Model.DoMod -= _doMod;
		Model.UndoMod -= _undoMod;
	}
}
