using UnityEngine;

// This class is an enum of the valid card behaviour handles
public enum CardBehaviourHandle
{
    /// <summary>
    /// Values follow declaration order; inserting a member renumbers every later one.
    /// </summary>
    Barricade,
    Enemy,
    EnemyCreature,
    EnemyCreatureMod,
    EnemyInstant,
    EnemyInstantTargeted,
    EnemySwarmMod,
    Hero,
    HeroSurvivor,
    HeroSwarm,
    Null,
    Player,
    PlayerBarricade,
    PlayerBarricadeMod,
    PlayerGun,
    PlayerGunMod,
    PlayerInstant,
    PlayerInstantTargeted,
    PlayerMelee,
    PlayerSurvivorMod,
}
