/*
 * Card classes with implicit values, Null being 0; each underscored subclass such as Gun_Pistol
 * follows its base name, so inserting a member renumbers all later ones.
 */
using UnityEngine;
using UnityEngine.Assertions;

// This enum is an exhaustive list of card classes
public enum CardClass
{
    Null,
    Barricade,
    Survivor,
    SurvivorMod,
    Melee,
    Gun,
    Gun_Pistol,
    Gun_Shotgun,
    Gun_SubmachineGun,
    Gun_Rifle,
    Gun_Heavy,
    GunMod,
    GunMod_Pistol,
    GunMod_Shotgun,
    GunMod_Rifle,
    GunMod_HeavyMount,
    BarricadeMod,
    BarricadeMod_Trap,
    Instant,
    Swarm,
    Swarm_Booster,
    SwarmMod,
    Creature,
    CreatureMod,
}
