/*
 * Neutral barricade card that starts deployed on the board and loses health when attacked; its
 * turn-start and defend hooks are registered but do nothing.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CardModel_Barricade : CardModel
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		IsDeployed = true;
		IsCurrentlyDeployed = true;
		
		InternalClassName = "Barricade";
		DrawableSuperClass = "Barricades";
		
		Faction = global::Faction.Neutral;
	}

	#region Event Handlers
	void _onTurnStart()
	{
	}

	void _doDefend(Fight fight)
	{
	}

	void _onAttacked(Fight fight)
	{
		// Only positive damage is subtracted, so a zero or negative Damage leaves health unchanged
		// rather than healing the barricade.
		if(fight.Damage > 0)
			intProperties["health"].Value -= fight.Damage;
	}
	#endregion

	protected override void InitialiseEventHandlers()
	{
		// The base handlers are wired first, and these are added on top of them.
		base.InitialiseEventHandlers();
		
		OnTurnStart += _onTurnStart;
		DoDefend += _doDefend;
		OnAttacked += _onAttacked;
	}
}
