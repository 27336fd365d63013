/// <summary>
/// Holds one attack between two cards. The constructor lets the attacker and then the defender
/// adjust the fight through DoAttack and DoDefend before it reads attack, armour and base health,
/// so flags such as IgnoreArmour set by those hooks shape Damage. Resolve runs the attacked and
/// defended hooks; if the defender's health is then zero or below, it calls OnKill and marks the
/// fight Deadly.
/// </summary>
public class Fight
{	
	public Fight(CardModel attacker, CardModel defender)
	{
		this.Attacker = attacker;
		this.Defender = defender;
		Intialise();
	}

	public CardModel Attacker { get; private set; }
	public CardModel Defender { get; private set; }
	public int Attack { get; private set; }
	public int Armour { get; private set; }
	public int Damage { get; private set; }
	public bool Deadly { get; private set; }
	public bool IgnoreArmour = false;
	public bool IgnoreStack = false;
	public bool StackedDefender = false;
	public int HealthPerStack = 0;

	public bool Resolved = false;

	void Intialise()
	{
		Deadly = false;

		Attacker.DoAttack(this);
		Defender.DoDefend(this);
		
		Attack = Attacker.intProperties["attack"].Value;
		Armour = Defender.intProperties["armour"].Value;
		HealthPerStack = Defender.intProperties["health"].BaseValue;
		// For example, attack 5 against armour 2 gives 3, or 5 when IgnoreArmour is set. The
		// result is negative when armour exceeds attack.
		Damage = IgnoreArmour ? Attack : Attack - Armour;
	}

	public void Resolve()
	{
		Defender.OnAttacked(this);
		Attacker.OnDefended(this);

		if (Defender.intProperties["health"].Value <= 0)
		{
			Attacker.OnKill(Defender);
			Deadly = true;
		}

		Resolved = true;
	}
}
