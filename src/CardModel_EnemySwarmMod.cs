/*
 * Enemy swarm modifier that pushes its "rollMod" and "drawMod" values onto a model and onto the
 * current duel's enemy roll and draw modifiers. DoModSwarm accumulates the values into the model,
 * creating the property when it is missing. UndoModSwarm subtracts them again and drops the
 * property once it falls to zero or below. Each key is handled only if this mod carries it.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class CardModel_EnemySwarmMod : CardModel_Enemy
{
	#region Constants
	/// <summary>
	/// These keys are used both on this card and on the model it modifies.
	/// </summary>
	const string keyRoll = "rollMod";
	const string keyDraw = "drawMod";
	#endregion

    protected override void InitialiseFlags()
    {
        base.InitialiseFlags();

        IsDeployed = true; //set to true after play
		IsTargeted = false;
        
        InternalClassName = "SwarmMod";
        DrawableSuperClass = "Swarm Mods";
    }

	#region Event Methods
	void OnPlaceMod(CardModel model)
	{
	}

    void DoModSwarm(CardModel model)
    {
		if(intProperties.ContainsKey(keyRoll))
		{
			int mod = intProperties[keyRoll].Value;
			
			if(model.intProperties.ContainsKey(keyRoll))
				model.intProperties[keyRoll].Value += mod;
			else
				model.intProperties.Add(keyRoll, new CardProperty<int>(mod, CardIconHandle.Dice));

			// The duel-wide modifier is changed by the same amount as the model's property, so the
			// two stay in step.
			Duel.Current.EnemyRollModifier += mod;
		}

		if(intProperties.ContainsKey(keyDraw))
		{
			int mod = intProperties[keyDraw].Value;
			
			if(model.intProperties.ContainsKey(keyDraw))
				model.intProperties[keyDraw].Value += mod;
			else
				model.intProperties.Add(keyDraw, new CardProperty<int>(mod, CardIconHandle.None));

			Duel.Current.EnemyDrawModifier += mod;
		}
    }
	
	void UndoModSwarm(CardModel model)
	{
		// Example: two mods with rollMod 1 give the model 2 and raise EnemyRollModifier by 2.
		// Undoing one leaves 1. Undoing the other reaches 0 and removes the key.
		if(intProperties.ContainsKey(keyRoll))
		{
			// The model must still hold the key here, because it is indexed without a check.
			model.intProperties[keyRoll].Value -= intProperties[keyRoll].Value;

			if(model.intProperties[keyRoll].Value <= 0)
				model.intProperties.Remove(keyRoll);

			Duel.Current.EnemyRollModifier -= intProperties[keyRoll].Value;
		}

		if(intProperties.ContainsKey(keyDraw))
		{
			model.intProperties[keyDraw].Value -= intProperties[keyDraw].Value;

			if(model.intProperties[keyDraw].Value <= 0)
				model.intProperties.Remove(keyDraw);

			Duel.Current.EnemyDrawModifier -= intProperties[keyDraw].Value;
		}
	}
	#endregion

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		
		OnPlace += OnPlaceMod;
        DoMod += DoModSwarm;
        UndoMod += UndoModSwarm;
	}
}
