/*
 * Enemy modifier card that alters creature cards. When DoMod fires with a model whose
 * InternalClassName is "Creature", the mod adds its own attack, armour and health values to both
 * the base and current values of the target's matching properties. UndoMod subtracts the same
 * amounts. Models of any other class are ignored.
 */
using UnityEngine;
using System.Xml.Serialization;

public class CardModel_EnemyCreatureMod : CardModel_Enemy
{
	protected override void InitialiseFlags()
	{
		base.InitialiseFlags();
		IsDeployed = true; //set to true after play
		IsTargeted = false;
		
		InternalClassName = "CreatureMod";
		DrawableSuperClass = "Creature Mods";
	}

	#region Event Methods
	void OnPlaceMod(CardModel model)
	{
	}

	void DoModCreature(CardModel model)
	{
		// The target must already hold each key the mod carries, because only the mod's keys are
		// checked before the target's properties are indexed.
		if(model.InternalClassName == "Creature")
		{
		    if (intProperties.ContainsKey("attack"))
		    {
			    // Example: a mod with attack 2 on a creature with base 3 and current 1 leaves base
			    // 5 and current 3.
			    model.intProperties["attack"].BaseValue += intProperties["attack"].Value;
			    model.intProperties["attack"].Value += intProperties["attack"].Value;
		    }
		    if (intProperties.ContainsKey("armour"))
		    {
			    model.intProperties["armour"].BaseValue += intProperties["armour"].Value;
				model.intProperties["armour"].Value += intProperties["armour"].Value;
		    }
		    if (intProperties.ContainsKey("health"))
		    {
			    model.intProperties["health"].BaseValue += intProperties["health"].Value;
				model.intProperties["health"].Value += intProperties["health"].Value;
		    }
		}
	}
	
	void UndoModCreature(CardModel model)
	{
		if(model.InternalClassName == "Creature")
		{
		    if (intProperties.ContainsKey("attack"))
		    {
			    // The undo subtracts the mod's current values, so the target is restored exactly
			    // only if those values match what they were when the mod was applied.
			    model.intProperties["attack"].BaseValue -= intProperties["attack"].Value;
			    model.intProperties["attack"].Value -= intProperties["attack"].Value;
		    }
		    if (intProperties.ContainsKey("armour"))
		    {
			    model.intProperties["armour"].BaseValue -= intProperties["armour"].Value;
				model.intProperties["armour"].Value -= intProperties["armour"].Value;
		    }
		    if (intProperties.ContainsKey("health"))
		    {
			    model.intProperties["health"].BaseValue -= intProperties["health"].Value;
				model.intProperties["health"].Value -= intProperties["health"].Value;
		    }
		}
	}
	#endregion

	protected override void InitialiseEventHandlers()
	{
		base.InitialiseEventHandlers();
		
		OnPlace += OnPlaceMod;
		DoMod += DoModCreature;
        UndoMod += UndoModCreature;
	}
}
