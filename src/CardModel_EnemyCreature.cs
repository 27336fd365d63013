/*
 * Enemy creature card that starts deployed, is targeted and is marked important. It can be
 * stunned, and the stun is cleared when its turn ends. An "AttackType" string property defaulting
 * to "default" is added before base initialisation runs.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;


public class CardModel_EnemyCreature : CardModel_Enemy
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		IsDeployed = true; //set to true after play
		IsTargeted = true;
		IsImportant = true;
		
		InternalClassName = "Creature";
		DrawableSuperClass = "Creatures";
	}

	#region Stunned
	/// <summary>
	/// Whether the creature is stunned; cleared at the end of its turn.
	/// </summary>
	/// <value><c>true</c> if stunned; otherwise, <c>false</c>.</value>
	public bool Stunned
	{
		get
		{
			// The stun is stored only as the presence of the "stunned" key, and its empty-string
			// value is never read.
			return stringProperties.ContainsKey("stunned");
		}
		set
		{
			// Both branches check the key first, so setting the same value twice neither adds a
			// duplicate nor removes a missing key.
			if(value && !stringProperties.ContainsKey("stunned"))
				stringProperties.Add("stunned", new CardProperty<string>(string.Empty));
			if(!value && stringProperties.ContainsKey("stunned"))
				stringProperties.Remove("stunned");
		}
	}

	#endregion

	#region Event Methods
	void _onPlace(CardModel target)
	{
	}

	void _onTurnEnd()
	{
		if(Stunned == true)
			Stunned = false;
	}
	#endregion

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		
		OnTurnEnd += _onTurnEnd;
		OnPlace += _onPlace;
	}

	#region Data Methods
	public override void Initialise(Card card_file)
	{
		// This runs before base.Initialise, so "AttackType" already exists whenever the base
		// initialisation runs.
		stringProperties.Add("AttackType", new CardProperty<string>("default"));

		base.Initialise(card_file);
	}
	#endregion
}
