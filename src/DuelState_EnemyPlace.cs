/// <summary>
/// Plays the enemy hand from the bottom, one card per unblocked Update. Each card needs a dice roll
/// plus the enemy roll modifier to reach its RollCost. A winning deployed or targeted card acts on
/// its first target, a winning plain card is used, and a losing or targetless card goes back on top
/// of the hand. After every counted card has been tried, it schedules WaitForClear through the duel
/// actions; that sets _clear so the next Update completes. The roll modifier is reset there and
/// again on focus loss, before EnemyDraw.
/// </summary>
public class DuelState_EnemyPlace : DuelState
{
	/// <summary>
	/// Counts down the hand cards still to try. It is taken from the hand size on focus, so cards
	/// put back later do not raise it.
	/// </summary>
	int _numCards;
	CardModel _current;
	int _rollValue;
	bool _winRoll;
	bool _clear;

	public DuelState_EnemyPlace()
	{
		Name = "EnemyPlace";
		ControllingFaction = Faction.Enemy;
		Next = "EnemyDraw";
	}

	public override void OnTakeFocus()
	{
		_numCards = Duel.Current.Factions[Faction.Enemy].Hand.Count;
		_clear = false;

		base.OnTakeFocus();
	}

	public override void OnLoseFocus()
	{
		base.OnLoseFocus();

		// Always reset roll modifier
		Duel.Current.EnemyRollModifier = 0;
	}

	void Roll(CardModel_Enemy gc)
	{
		_rollValue = Duel.Current.GetDiceRoll();
		// For example, a roll of 3 with modifier 2 against RollCost 5 wins, since 3 + 2 >= 5; a
		// roll of 2 with the same modifier loses.
		_winRoll = _rollValue + Duel.Current.EnemyRollModifier >= gc.RollCost;
		DuelManager.Instance.DuelAction_ShowRoll(gc, _rollValue, _winRoll);
	}

	void PutBackToHand(CardModel_Enemy gc)
	{
		Duel.Current.Factions[Faction.Enemy].Hand.AddTop(_current);
		_current = null;
	}

	public override void Update()
	{
		if (_clear)
		{
			Complete = true;
			base.Update();
			return;
		}

		if (DuelManager.Instance.IsBlocking == false)
		{
			while (true)
			{
				// With one card left to try, an empty deck, and no enemy card on a valid table
				// slot, the modifier becomes 5, which makes this last roll easier to win.
				if (_numCards == 1 && Duel.Current.Factions[Faction.Enemy].DuelDeck.Count == 0)
				{
					int targetableCards = 0;
					foreach (CardModel item in Duel.Current.ActiveCards)
					{
						if (item.Faction == Faction.Enemy)
						{
							if (item.CurrentSlot != CardSlot.invalid)
							{
								targetableCards++;
							}
						}
					}

					if (targetableCards == 0)
					{
						Duel.Current.EnemyRollModifier = 5;
					}
				}

				if (_numCards == 0)
				{
					// Completion is deferred to WaitForClear through the duel actions instead of
					// being set here. The Complete check stops scheduling once the state has
					// finished.
					if (!Complete)
					{
						DuelManager.Instance.DuelAction_TriggerAction(WaitForClear);
					}

					// Always reset roll modifier
					Duel.Current.EnemyRollModifier = 0;
					break;
				}

				_numCards--;
				_current = Duel.Current.Factions[Faction.Enemy].Hand.GetBottom();

				CardModel_Enemy cardModel = (CardModel_Enemy)_current;

				if (cardModel.IsDeployed == true)
				{
                    if (cardModel.GetNumTargets() == 0)
                    {
                        PutBackToHand(cardModel);
                    }
                    else
                    {
                        Roll(cardModel);

                        if (_winRoll == true)
                        {
                            CardModel target = cardModel.GetFirstTarget();
                            cardModel.Target(target);
                        }
                        else
                        {
                            PutBackToHand(cardModel);
                        }
                    }
				}
				else if (cardModel.IsTargeted == true)
				{
                    if (cardModel.GetNumTargets() == 0)
                    {
                        PutBackToHand(cardModel);
                    }
                    else
                    {
                        Roll(cardModel);

                        if (_winRoll == true)
                        {
                            CardModel target = cardModel.GetFirstTarget();
                            cardModel.Target(target);
                        }
                        else
                        {
                            PutBackToHand(cardModel);
                        }
                    }
				}
				else
				{
					Roll(cardModel);
					if (_winRoll == true)
					{
						cardModel.OnUse();
					}
					else
					{
						PutBackToHand(cardModel);
					}
				}

				// A card still held in _current was played, so the loop stops and lets its action
				// run. A put-back card left _current null, so the loop moves on to the next card
				// in the same frame.
				if (_current != null)
					break;
			}
		}

		base.Update();
	}

	void WaitForClear()
	{
		// The callback does nothing if the duel has already moved to another state, so a late call
		// cannot mark a different state as cleared.
		if (Duel.Current.CurrentState == Name)
			_clear = true;
	}
	}
