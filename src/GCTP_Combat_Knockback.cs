/// <summary>
/// Named trait that, on its card's OnDefended event, replaces a surviving barricade-row defender
/// with the lowest-column Null card in the enemy deploy row and then pauses the duel. Null cards
/// mark free slots, and nothing happens when none exist.
/// </summary>
internal class GCTP_Combat_Knockback : CardTrait
{
	public class PlacementPriorityComparer : System.Collections.Generic.IComparer<CardModel>
	{
		public int Compare(CardModel x, CardModel y)
		{
			// Orders cards by ascending column; plain subtraction is enough for small column
			// numbers.
			return x.CurrentSlot.column - y.CurrentSlot.column;
		}
	}

	private CardModel.CombatEvent _onDefended;

	private GCTP_Combat_Knockback.PlacementPriorityComparer _placementPriorityComparer = new GCTP_Combat_Knockback.PlacementPriorityComparer();

	public GCTP_Combat_Knockback()
	{
		this._onDefended = new CardModel.CombatEvent(this.OnDefended);
		base.Name = "Knockback";
		base.ShowName = true;
	}

	public void OnDefended(Fight fight)
	{
		CardModel defender = fight.Defender;
		// A defender at zero health or outside the barricade row stays in place.
		if (defender.intProperties["health"].Value > 0 && defender.CurrentSlot.row == CardRow.Barricades)
		{
			System.Collections.Generic.List<CardModel> freeSlots = new System.Collections.Generic.List<CardModel>();
			foreach (CardModel current in Duel.Current.ActiveCards)
			{
				if (current.InternalClassName == "Null" && current.CurrentSlot.row == CardRow.EnemyDeploy)
				{
					freeSlots.Add(current);
				}
			}
			if (freeSlots.Count != 0)
			{
				// Example: free Null cards at columns 3 and 1 sort to 1 and 3, so column 1 is
				// chosen.
				freeSlots.Sort(this._placementPriorityComparer);
				DuelManager.Instance.DuelAction_Replace(defender, System.Linq.Enumerable.First<CardModel>(freeSlots));
				DuelManager.Instance.DuelAction_Pause(1f);
			}
		}
	}

	protected override void Enable()
	{
		base.Enable();
		base.Model.OnDefended += this._onDefended;
	}

	protected override void Disable()
	{
		base.Disable();
		base.Model.OnDefended -= this._onDefended;
	}
}
