/*
 * Gives each card trait a fixed int value written in hex, where the enemy, enemy-specific and
 * player groups each use their own prefix digit position and members within a kind count upward
 * from 1. Because values are explicit, members can be reordered or inserted without shifting
 * existing numbers, but each new value must be unique.
 */
using UnityEngine;
using UnityEngine.Assertions;

// This enum is an exhaustive list of the possible values of the 'id' attribute for a 'CardTrait' element in 'cards.xml'
public enum CardTraitHandle
{
    // Enemy
    GCT_Combat_Acid                 = 0x00100001,
    /// <summary>
    /// Common enemy traits carry the kind in the 0x00X00000 digit: 1 Combat, 2 Effect, 3 Special, 4
    /// Target.
    /// </summary>
    GCT_Combat_Poison               = 0x00100002,
    GCT_Effect_Acid                 = 0x00200001,
    GCT_Effect_Poison               = 0x00200002,
    GCT_Effect_DrawCards            = 0x00200003,
    GCT_Effect_RemoveMods           = 0x00200004,
    GCT_Special_Piercing            = 0x00300001,
    GCT_Special_TimeLimitedMod      = 0x00300002,
    GCT_Target_ExcludeTraits        = 0x00400001,

    // Enemy-specific
    GCTE_Placement_CreatureBasic    = 0x01000001,
    /// <summary>
    /// Enemy-specific traits move the kind up a digit to 0x0X000000, so they cannot collide with
    /// the common enemy values, which stay below 0x01000000; Combat_CreatureStacking, for example,
    /// is 0x02000002, the second member of block 2.
    /// </summary>
    GCTE_Placement_CreatureStacking = 0x01000002,
    GCTE_Placement_CreatureJumping  = 0x01000003,
    GCTE_Placement_ModCreatureBasic = 0x01000004,
    GCTE_Placement_ModSwarmBasic    = 0x01000005,
    GCTE_Placement_ModBarricadeBasic = 0x01000006,
    GCTE_Combat_CreatureBasic       = 0x02000001,
    GCTE_Combat_CreatureStacking    = 0x02000002,
    GCTE_Inflict_Damage             = 0x03000001,
    GCTE_Inflict_Kamikaze           = 0x03000002,
    GCTE_Inflict_DrainAP            = 0x03000003,
    GCTE_Inflict_StealAP            = 0x03000004,
    GCTE_Effect_DamageBarricade     = 0x04000001,
    GCTE_Effect_DamagePlayer        = 0x04000002,
    GCTE_Effect_Devour              = 0x04000003,
    GCTE_Effect_FogOfWar            = 0x04000004,
    GCTE_Effect_HealAll             = 0x04000005,
    GCTE_Effect_HealSelf            = 0x04000006,
    GCTE_Effect_HealWeakest         = 0x04000007,
    GCTE_Effect_Rage                = 0x04000008,
    /// <summary>
    /// Block 0x05 continues the Effect traits after block 0x04, so a prefix digit does not map
    /// one-to-one to the kind word in the name.
    /// </summary>
    GCTE_Effect_RemoveBarricadeMods = 0x05000001,
    GCTE_Effect_Resurrect           = 0x05000002,
    GCTE_Effect_Snatch              = 0x05000003,
    GCTE_Special_BoostNeighbours    = 0x06000001,
    GCTE_Special_Empath             = 0x06000002,
    GCTE_Special_EmpathSubject      = 0x06000003,
    GCTE_Special_HardTarget         = 0x06000004,
    GCTE_Special_OutOfReach         = 0x06000005,
    GCTE_Special_Symbiote           = 0x06000006,
    GCTE_Special_Tunneler           = 0x06000007,

    // Player
    GCTP_Placement_GunBasic         = 0x10000001,
    /// <summary>
    /// Player traits use the top hex digit, 0xX0000000, from Placement at 1 to Special at 6; the
    /// largest, 0x60000003, fits a signed int, but a prefix of 8 or more would exceed int.MaxValue
    /// and fail to compile unless the underlying type changed.
    /// </summary>
    GCTP_Placement_GunMounted       = 0x10000002,
    GCTP_Placement_Barricade        = 0x10000003,
    GCTP_Placement_ModBarricade     = 0x10000004,
    GCTP_Placement_ModGun           = 0x10000005,
    GCTP_Placement_ModGunMount      = 0x10000006,
    GCTP_Placement_ModSurvivor      = 0x10000007,
    GCTP_Combat_Basic               = 0x20000001,
    GCTP_Combat_Melee               = 0x20000002,
    GCTP_Combat_Delayed             = 0x20000003,
    GCTP_Combat_Ammo                = 0x20000004,
    GCTP_Combat_AmmoEmpty           = 0x20000005,
    GCTP_Combat_ShortRanged         = 0x20000006,
    GCTP_Combat_LongRanged          = 0x20000007,
    GCTP_Combat_Knockback           = 0x20000008,
    GCTP_Effect_Reload              = 0x30000001,
    GCTP_Effect_ReloadRocket        = 0x30000002,
    GCTP_Effect_Repair              = 0x30000003,
    GCTP_Effect_RepairWeakest       = 0x30000004,
    GCTP_Effect_GainAP              = 0x30000005,
    GCTP_Effect_CarryAP             = 0x30000006,
    GCTP_Effect_HealPlayer          = 0x30000007,
    GCTP_Effect_HealPlayerOnTurn    = 0x30000008,
    GCTP_Effect_BoostPlayerHealth   = 0x30000009,
    /// <summary>
    /// Low digits are hex, so the tenth Effect trait is 0x3000000A, not 0x30000010.
    /// </summary>
    GCTP_Effect_Stun                = 0x3000000A,
    GCTP_Effect_StunAll             = 0x3000000B,
    GCTP_Effect_VoidBarricade       = 0x3000000C,
    GCTP_Trigger_OnDie              = 0x40000001,
    GCTP_Trigger_OnAttacked         = 0x40000002,
    GCTP_Target_BulletsOnly         = 0x50000001,
    GCTP_Target_RifleSMG            = 0x50000002,
    GCTP_Target_Shotgun             = 0x50000003,
    GCTP_Target_Pistol              = 0x50000004,
    GCTP_Target_Scope               = 0x50000005,
    GCTP_Special_KillStack          = 0x60000001,
    GCTP_Special_Dismember          = 0x60000002,
    GCTP_Special_Scoped             = 0x60000003,
}
