/// <summary>
/// When this card attacks a defender of the enemy faction, casts the defender to
/// CardModel_EnemyCreature and marks it stunned; Enable and Disable hook and unhook the attack
/// handler.
/// </summary>
internal class GCTP_Effect_Stun : CardTrait
{
	private CardModel.CombatEvent _doAttack;

	public GCTP_Effect_Stun()
	{
		_doAttack = DoAttack;
		Name = "Stun";
		ShowName = true;
	}

	public void DoAttack(Fight fight)
	{
		if (fight.Defender.Faction == Faction.Enemy)
		{
			((CardModel_EnemyCreature)fight.Defender).Stunned = true;
		}
	}

	protected override void Enable()
	{
		base.Enable();
		Model.DoAttack += _doAttack;
	}

	protected override void Disable()
	{
		base.Disable();
		Model.DoAttack -= _doAttack;
	}
}
