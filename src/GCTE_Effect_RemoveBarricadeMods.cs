/// <summary>
/// On use, strips all mods through DuelManager from every active Barricade card that has children,
/// leaving childless barricades alone; Enable and Disable attach and detach that handler.
/// </summary>
internal class GCTE_Effect_RemoveBarricadeMods : CardTrait
{
	private CardModel.CardEvent _onUse;

	public GCTE_Effect_RemoveBarricadeMods()
	{
		_onUse = OnUse;
		Name = "RemoveBarricadeMods";
	}

	public void OnUse()
	{
		foreach (CardModel activeCard in Duel.Current.ActiveCards)
		{
			if (
				activeCard.InternalClassName == "Barricade"
				&& activeCard.Children.Count > 0
			)
			{
				DuelManager.Instance.DuelAction_RemoveAllMods(activeCard);
			}
		}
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
