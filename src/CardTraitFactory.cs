/*
 * Creates card trait objects from their handles. Indexing the factory with a CardTraitHandle
 * returns a newly constructed instance of the trait class with the same name, and any handle
 * without a case returns null. Because each read constructs a new object, two lookups of the same
 * handle never share an instance or its state. A new handle only gets a trait once a case for it
 * is added to this switch.
 */
using UnityEngine;

public class CardTraitFactory
{
	#region Handle
	/// <summary>
	/// The indexer has no setter and keeps no cache. It works as a lookup-style constructor, so
	/// callers must null-check the result for handles that are not listed.
	/// </summary>
	public CardTrait this[CardTraitHandle handle]
	{
		get
		{
			// The cases are grouped only for reading. The groups do not change the result, and the
			// order of the cases has no effect.
			switch(handle)
			{
			#region Generic Traits
			// These are the handles whose names begin GCT_. Each one maps to the class of the same
			// name.
			case CardTraitHandle.GCT_Combat_Acid:
				return new GCT_Combat_Acid();
			case CardTraitHandle.GCT_Combat_Poison:
				return new GCT_Combat_Poison();
			case CardTraitHandle.GCT_Effect_Acid:
				return new GCT_Effect_Acid();
			case CardTraitHandle.GCT_Effect_Poison:
				return new GCT_Effect_Poison();
			case CardTraitHandle.GCT_Effect_DrawCards:
				return new GCT_Effect_DrawCards();
			case CardTraitHandle.GCT_Effect_RemoveMods:
				return new GCT_Effect_RemoveMods();
			case CardTraitHandle.GCT_Special_Piercing:
				return new GCT_Special_Piercing();
			case CardTraitHandle.GCT_Special_TimeLimitedMod:
				return new GCT_Special_TimeLimitedMod();
			case CardTraitHandle.GCT_Target_ExcludeTraits:
				return new GCT_Target_ExcludeTraits();
			#endregion
			#region Enemy Traits
			// These are the handles whose names begin GCTE_, placed under the enemy heading. Each
			// one maps one-to-one to its class.
			case CardTraitHandle.GCTE_Placement_CreatureBasic:
				return new GCTE_Placement_CreatureBasic();
			case CardTraitHandle.GCTE_Placement_CreatureStacking:
				return new GCTE_Placement_CreatureStacking();
			case CardTraitHandle.GCTE_Placement_CreatureJumping:
				return new GCTE_Placement_CreatureJumping();
			case CardTraitHandle.GCTE_Placement_ModCreatureBasic:
				return new GCTE_Placement_ModCreatureBasic();
			case CardTraitHandle.GCTE_Placement_ModSwarmBasic:
				return new GCTE_Placement_ModSwarmBasic();
			case CardTraitHandle.GCTE_Placement_ModBarricadeBasic:
				return new GCTE_Placement_ModBarricadeBasic();
			case CardTraitHandle.GCTE_Combat_CreatureBasic:
				return new GCTE_Combat_CreatureBasic();
			case CardTraitHandle.GCTE_Combat_CreatureStacking:
				return new GCTE_Combat_CreatureStacking();
			case CardTraitHandle.GCTE_Inflict_Damage:
				return new GCTE_Inflict_Damage();
			case CardTraitHandle.GCTE_Inflict_Kamikaze:
				return new GCTE_Inflict_Kamikaze();
			case CardTraitHandle.GCTE_Inflict_DrainAP:
				return new GCTE_Inflict_DrainAP();
			case CardTraitHandle.GCTE_Inflict_StealAP:
				return new GCTE_Inflict_StealAP();
			case CardTraitHandle.GCTE_Effect_DamageBarricade:
				return new GCTE_Effect_DamageBarricade();
			case CardTraitHandle.GCTE_Effect_DamagePlayer:
				return new GCTE_Effect_DamagePlayer();
			case CardTraitHandle.GCTE_Effect_Devour:
				return new GCTE_Effect_Devour();
			case CardTraitHandle.GCTE_Effect_FogOfWar:
				return new GCTE_Effect_FogOfWar();
			case CardTraitHandle.GCTE_Effect_HealAll:
				return new GCTE_Effect_HealAll();
			case CardTraitHandle.GCTE_Effect_HealSelf:
				return new GCTE_Effect_HealSelf();
			case CardTraitHandle.GCTE_Effect_HealWeakest:
				return new GCTE_Effect_HealWeakest();
			case CardTraitHandle.GCTE_Effect_Rage:
				return new GCTE_Effect_Rage();
			case CardTraitHandle.GCTE_Effect_RemoveBarricadeMods:
				return new GCTE_Effect_RemoveBarricadeMods();
			case CardTraitHandle.GCTE_Effect_Resurrect:
				return new GCTE_Effect_Resurrect();
			case CardTraitHandle.GCTE_Effect_Snatch:
				return new GCTE_Effect_Snatch();
			case CardTraitHandle.GCTE_Special_BoostNeighbours:
				return new GCTE_Special_BoostNeighbours();
			case CardTraitHandle.GCTE_Special_Empath:
				return new GCTE_Special_Empath();
			case CardTraitHandle.GCTE_Special_EmpathSubject:
				return new GCTE_Special_EmpathSubject();
			case CardTraitHandle.GCTE_Special_HardTarget:
				return new GCTE_Special_HardTarget();
			case CardTraitHandle.GCTE_Special_OutOfReach:
				return new GCTE_Special_OutOfReach();
			case CardTraitHandle.GCTE_Special_Symbiote:
				return new GCTE_Special_Symbiote();
			case CardTraitHandle.GCTE_Special_Tunneler:
				return new GCTE_Special_Tunneler();
			#endregion
			#region Player Traits
			// These are the handles whose names begin GCTP_, placed under the player heading. Each
			// one again returns a new instance of the class with the same name.
			case CardTraitHandle.GCTP_Placement_GunBasic:
				return new GCTP_Placement_GunBasic();
			case CardTraitHandle.GCTP_Placement_GunMounted:
				return new GCTP_Placement_GunMounted();
			case CardTraitHandle.GCTP_Placement_Barricade:
				return new GCTP_Placement_Barricade();
			case CardTraitHandle.GCTP_Placement_ModBarricade:
				return new GCTP_Placement_ModBarricade();
			case CardTraitHandle.GCTP_Placement_ModGun:
				return new GCTP_Placement_ModGun();
			case CardTraitHandle.GCTP_Placement_ModGunMount:
				return new GCTP_Placement_ModGunMount();
			case CardTraitHandle.GCTP_Placement_ModSurvivor:
				return new GCTP_Placement_ModSurvivor();
			case CardTraitHandle.GCTP_Combat_Basic:
				return new GCTP_Combat_Basic();
			case CardTraitHandle.GCTP_Combat_Melee:
				return new GCTP_Combat_Melee();
			case CardTraitHandle.GCTP_Combat_Delayed:
				return new GCTP_Combat_Delayed();
			case CardTraitHandle.GCTP_Combat_Ammo:
				return new GCTP_Combat_Ammo();
			case CardTraitHandle.GCTP_Combat_AmmoEmpty:
				return new GCTP_Combat_AmmoEmpty();
			case CardTraitHandle.GCTP_Combat_ShortRanged:
				return new GCTP_Combat_ShortRanged();
			case CardTraitHandle.GCTP_Combat_LongRanged:
				return new GCTP_Combat_LongRanged();
			case CardTraitHandle.GCTP_Combat_Knockback:
				return new GCTP_Combat_Knockback();
			case CardTraitHandle.GCTP_Effect_Reload:
				return new GCTP_Effect_Reload();
			case CardTraitHandle.GCTP_Effect_ReloadRocket:
				return new GCTP_Effect_ReloadRocket();
			case CardTraitHandle.GCTP_Effect_Repair:
				return new GCTP_Effect_Repair();
			case CardTraitHandle.GCTP_Effect_RepairWeakest:
				return new GCTP_Effect_RepairWeakest();
			case CardTraitHandle.GCTP_Effect_GainAP:
				return new GCTP_Effect_GainAP();
			case CardTraitHandle.GCTP_Effect_CarryAP:
				return new GCTP_Effect_CarryAP();
			case CardTraitHandle.GCTP_Effect_HealPlayer:
				return new GCTP_Effect_HealPlayer();
			case CardTraitHandle.GCTP_Effect_HealPlayerOnTurn:
				return new GCTP_Effect_HealPlayerOnTurn();
			case CardTraitHandle.GCTP_Effect_BoostPlayerHealth:
				return new GCTP_Effect_BoostPlayerHealth();
			case CardTraitHandle.GCTP_Effect_Stun:
				return new GCTP_Effect_Stun();
			case CardTraitHandle.GCTP_Effect_StunAll:
				return new GCTP_Effect_StunAll();
			case CardTraitHandle.GCTP_Effect_VoidBarricade:
				return new GCTP_Effect_VoidBarricade();
			case CardTraitHandle.GCTP_Trigger_OnDie:
				return new GCTP_Trigger_OnDie();
			case CardTraitHandle.GCTP_Trigger_OnAttacked:
				return new GCTP_Trigger_OnAttacked();
			case CardTraitHandle.GCTP_Target_BulletsOnly:
				return new GCTP_Target_BulletsOnly();
			case CardTraitHandle.GCTP_Target_RifleSMG:
				return new GCTP_Target_RifleSMG();
			case CardTraitHandle.GCTP_Target_Shotgun:
				return new GCTP_Target_Shotgun();
			case CardTraitHandle.GCTP_Target_Pistol:
				return new GCTP_Target_Pistol();
			case CardTraitHandle.GCTP_Target_Scope:
				return new GCTP_Target_Scope();
			case CardTraitHandle.GCTP_Special_KillStack:
				return new GCTP_Special_KillStack();
			case CardTraitHandle.GCTP_Special_Dismember:
				return new GCTP_Special_Dismember();
			case CardTraitHandle.GCTP_Special_Scoped:
				return new GCTP_Special_Scoped();
			#endregion

			// This is reached by any handle value not listed above, including values cast from
			// integers outside the enum. The null comes back to the caller rather than an
			// exception.
			default:
				return null;
			}
		}
	}
	#endregion
}
