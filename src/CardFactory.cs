/*
 * Keeps one persistent factory object that builds card models from Card assets and owns them as
 * child objects. Awake keeps the first instance across scene loads and destroys any later copy.
 * CreateCardInstance picks a component type from the asset's behaviour handle, adds it to a new
 * object under the factory and initialises it. The path overloads first load the asset from
 * Resources. Because every model is a child, CardObjects and CardModels list them, and
 * DestroyLoadedCards, run on each level load, removes them all.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardFactory : MonoBehaviour {

    public PropertyIcon[] iconArray;

    public static CardFactory Instance {
        get;
        private set;
    }

    /// <summary>
    /// Maps each behaviour handle to the CardModel subclass that is added as a component; a handle
    /// missing here makes the indexer throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<CardBehaviourHandle, Type> modelTypes = new Dictionary<CardBehaviourHandle, Type>(){
        {CardBehaviourHandle.Null, typeof(CardModel_Null)},
        {CardBehaviourHandle.Barricade, typeof(CardModel_Barricade)},
        {CardBehaviourHandle.Hero, typeof(CardModel_Hero)},
        {CardBehaviourHandle.HeroSurvivor, typeof(CardModel_HeroSurvivor)},
        {CardBehaviourHandle.HeroSwarm, typeof(CardModel_HeroSwarm)},
        {CardBehaviourHandle.Enemy, typeof(CardModel_Enemy)},
        {CardBehaviourHandle.EnemyCreature, typeof(CardModel_EnemyCreature)},
        {CardBehaviourHandle.EnemyCreatureMod, typeof(CardModel_EnemyCreatureMod)},
        {CardBehaviourHandle.EnemyInstant, typeof(CardModel_EnemyInstant)},
        {CardBehaviourHandle.EnemyInstantTargeted, typeof(CardModel_EnemyInstantTargeted)},
        {CardBehaviourHandle.EnemySwarmMod, typeof(CardModel_EnemySwarmMod)},
        {CardBehaviourHandle.Player, typeof(CardModel_Player)},
        {CardBehaviourHandle.PlayerBarricade, typeof(CardModel_PlayerBarricade)},
        {CardBehaviourHandle.PlayerBarricadeMod, typeof(CardModel_PlayerBarricadeMod)},
        {CardBehaviourHandle.PlayerGun, typeof(CardModel_PlayerGun)},
        {CardBehaviourHandle.PlayerGunMod, typeof(CardModel_PlayerGunMod)},
        {CardBehaviourHandle.PlayerInstant, typeof(CardModel_PlayerInstant)},
        {CardBehaviourHandle.PlayerInstantTargeted, typeof(CardModel_PlayerInstantTargeted)},
        {CardBehaviourHandle.PlayerMelee, typeof(CardModel_PlayerMelee)},
        {CardBehaviourHandle.PlayerSurvivorMod, typeof(CardModel_PlayerSurvivorMod)}
    };

    public void Awake() {
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } else if (this != Instance) {
            Destroy(gameObject);
        }
    }

    public CardModel CreateCardInstance(Card intermediate) {
        GameObject cardModelObj = new GameObject("CardModelObject_" + intermediate.simpleTitle);
        // Parenting under the factory is what lets DestroyLoadedCards, CardObjects and CardModels
        // find the card.
        cardModelObj.transform.SetParent(transform);
        CardModel model = cardModelObj.AddComponent(modelTypes[intermediate.behaviour]) as CardModel;
        model.Initialise(intermediate);
        return model;
    }

    public CardModel CreateCardInstance(String path, bool cleanup) {
        // Resources.Load returns null for an unknown path, which then fails on the title read in
        // the other overload.
        Card intermediate = Resources.Load<Card>(path);
        CardModel result = CreateCardInstance(intermediate);
        // With cleanup set, the loaded asset is destroyed only after the model has been
        // initialised from it.
        if (cleanup) {
            Destroy(intermediate);
        }
        return result;
    }

    public CardModel CreateCardInstance(String path) {
        return CreateCardInstance(path, false);
    }

    public void DestroyLoadedCards() {
        while (transform.childCount > 0) {
            var child = transform.GetChild(0);
            // Destroy takes effect at the end of the frame, so the child is detached first to make
            // childCount drop; otherwise the loop would never end.
            child.parent = null;
            Destroy(child.gameObject);
        }
    }

    private void OnLevelWasLoaded(int level) {
        DestroyLoadedCards();
    }

    public GameObject[] CardObjects {
        get {
            var result = new List<GameObject>(transform.childCount);
            for (int i = 0; i < transform.childCount; ++i) {
                result.Add(transform.GetChild(i).gameObject);
            }
            return result.ToArray();
        }
    }

    public CardModel[] CardModels {
        get {
            var result = new List<CardModel>(transform.childCount);
            for (int i = 0; i < transform.childCount; ++i) {
                // The entry is null for any child without a CardModel component.
                result.Add(transform.GetChild(i).GetComponent<CardModel>());
            }
            return result.ToArray();
        }
    }
}
