/// <summary>
/// Game-specific duel rules: decides whether the player may play a card, registers the player and
/// enemy turn states, and starts the player on 50 health and 0 AP. Both decks are shuffled before
/// the base start runs.
/// </summary>
public class BasicDuel : Duel
{
	public override bool IsPlayerCardValid(CardModel card)
	{
		// During the discard state every card can be chosen, so the cost and target checks are
		// skipped.
		if (CurrentState == "PlayerDiscard")
		{
			return true;
		}
		
		// A card with no apCost entry passes this check; a cost of 3 against 2 AP fails it.
		if (card.intProperties.ContainsKey("apCost") && card.intProperties["apCost"].Value > PlayerAP.Value)
		{
			return false;
		}
		
		// A targeted card needs at least one target; an untargeted card relies on CanUse instead.
		if (card.IsTargeted)
		{
			if (card.GetNumTargets() == 0)
			{
				return false;
			}
		}
		else
		{
			if (!card.CanUse())
			{
				return false;
			}
		}
		
		return true;
	}
	
	protected override void InitialiseStates()
	{
		base.InitialiseStates();
		
		// Player states
		AddState(new DuelState_PlayerTurn());
		AddState(new DuelState_PlayerDraw());
		AddState(new DuelState_PlayerTurnStart());
		AddState(new DuelState_PlayerPlay());
		AddState(new DuelState_PlayerTurnEnd());
		AddState(new DuelState_PlayerDiscard());
		
		// Enemy states
		AddState(new DuelState_EnemyTurn());
		AddState(new DuelState_EnemyAttackPlayer());
		AddState(new DuelState_EnemyEffects());
		AddState(new DuelState_EnemyAttackBarricades());
		AddState(new DuelState_EnemyTurnEnd());
		AddState(new DuelState_EnemySort());
		AddState(new DuelState_EnemyPlace());
		AddState(new DuelState_EnemyDraw());
	}
	
	protected override void InitialiseProperties()
	{
		PlayerHealth = new GameProperty<int>(50);
		PlayerAP = new GameProperty<int>(0);
		
		base.InitialiseProperties();
	}
	
	protected override void DeferredStart()
	{
		Factions[Faction.Enemy].DuelDeck.Shuffle();
		Factions[Faction.Player].DuelDeck.Shuffle();
		
		base.DeferredStart();
	}
}
