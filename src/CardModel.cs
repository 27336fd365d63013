using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Random = UnityEngine.Random;

/// <summary>
/// 
/// CardModel - base for all cards
/// 
/// Cards contain properties and events.
/// Properties are all the variables that can change numbers values on the card.
///     They can also be links to objects that change on the card.
/// Events are delegates for functions that the card can perform.
///     They decribe what a card can do, and when it can do it. Card models care about the
///     state of the game only insofar as allowing or denying the player the ability to affect
///     that game, it is up to the view controllers to manage how the game interacts with the 
///     view models in detail.
/// 
/// </summary>
/// 
public class CardModel : MonoBehaviour
{
    // This is overridden by units when they are deployed. Used to move combat or effect only units into the deployed area on the table (as opposed to over the top of other units).
    public bool IsCurrentlyDeployed;

    public TrackableDictionary<string, CardProperty<int>> intProperties { get; private set; }
    public TrackableDictionary<string, CardProperty<float>> floatProperties { get; private set; }
    public TrackableDictionary<string, CardProperty<string>> stringProperties { get; private set; }

    // Defines the default set of traits available for the cards in the game.
    // Details which sets of traits are used with which cards is instead defined within the specialist model subclasses.
    private static CardTraitFactory _traitFactory = new CardTraitFactory();
    protected static CardTraitFactory traitFactory
    {
        get
        {
            return _traitFactory;
        }
    }

    // Traits that have been defined in the editor as additive or subtractive.
    public TraitDictionary traits { get; private set; }
    public CardTraitHandle[] additiveTraits { get; private set; }
    public CardTraitHandle[] subtractiveTraits { get; private set; }

    /// <summary>
    /// Trait storage that attaches a trait to the model when it is added and detaches it when it is
    /// removed. Reading a missing key returns null instead of throwing.
    /// </summary>
    public class TraitDictionary
    {
        public TraitDictionary(CardModel model)
        {
            _model = model;
        }

        public CardTrait this[CardTraitHandle key]
        {
            get
            {
                CardTrait result;
                if (_traits.TryGetValue(key, out result))
                    return result;
                return null;
            }
        }

        public bool Contains(CardTraitHandle key)
        {
            return _traits.ContainsKey(key);
        }

        public void Add(CardTraitHandle key, CardTrait trait)
        {
            // A duplicate key is ignored, and the given trait is neither stored nor attached.
            if (!_traits.ContainsKey(key))
            {
                _traits.Add(key, trait);
                trait.Attach(_model);
            }
        }

        /// <summary>
        /// Same as the overload above, except the trait instance comes from the factory.
        /// </summary>
        public void Add(CardTraitHandle key)
        {
            if (!_traits.ContainsKey(key))
            {
                CardTrait trait = traitFactory[key];
                _traits.Add(key, trait);
                trait.Attach(_model);
            }
        }

        public void Remove(CardTraitHandle key)
        {
            CardTrait trait;
            if (_traits.TryGetValue(key, out trait))
            {
                trait.Detach();
                _traits.Remove(key);
            }
        }

        public void DisableAll()
        {
            // Iterates over a snapshot, so Attach or Detach changing the dictionary cannot break
            // the enumeration. Entries stay in the dictionary, and only their attachment changes.
            foreach (CardTrait trait in _traits.Values.ToArray())
            {
                trait.Detach();
            }
        }

        public void EnableAll()
        {
            foreach (CardTrait trait in _traits.Values.ToArray())
            {
                trait.Attach(_model);
            }
        }

        public string[] GetDisplayNames()
        {
            List<string> result = new List<string>();
            foreach (CardTrait trait in _traits.Values.ToArray())
            {
                if (trait.ShowName && trait.Enabled)
                    result.Add(trait.Name);
            }
            // Returns null rather than an empty array when nothing is shown. GetTraitsText relies
            // on this before reading element zero.
            if (result.Count == 0)
                return null;
            return result.ToArray();
        }

        public string GetDisplayName(CardTraitHandle key)
        {
            // Looks the handle up in the factory rather than in this card's traits, so it gives a
            // name even for traits the card does not hold. Returns an empty string when the
            // factory returns null.
            CardTrait trait = traitFactory[key];
            if (trait != null)
                return trait.Name;
            return string.Empty;
        }

        private CardModel _model;
        private Dictionary<CardTraitHandle, CardTrait> _traits = new Dictionary<CardTraitHandle, CardTrait>();
    }

    public TrackableLinkedList<CardTraitHandle> appliedAdditiveTraits { get; private set; }
    public TrackableLinkedList<CardTraitHandle> appliedSubtractiveTraits { get; private set; }

    // Keeps track of any children this card has created.
    public TrackableLinkedList<CardModel> Children { get; private set; }

    public CardModel()
    {
        intProperties = new TrackableDictionary<string, CardProperty<int>>();
        floatProperties = new TrackableDictionary<string, CardProperty<float>>();
        stringProperties = new TrackableDictionary<string, CardProperty<string>>();

        traits = new TraitDictionary(this);
        appliedAdditiveTraits = new TrackableLinkedList<CardTraitHandle>();
        appliedSubtractiveTraits = new TrackableLinkedList<CardTraitHandle>();

        // These virtual initialisers run from the constructor, so subclass overrides execute
        // before any subclass constructor body.
        InitialiseFlags();
        InitialiseTests();
        InitialiseEventHandlers();
        InitialiseChildren();
    }

    // Creates the container for the children.
    // We can't just assume they'll be cleaned up in the _onDie handler as the card might still be being referenced by a fight object, resulting in a crash.
    public void InitialiseChildren()
    {
        Children = new TrackableLinkedList<CardModel>();
    }

    // Sometimes (e.g. implants) we need to preemptively kill off children of cards.
    // We do this by manually destroying them with their UndoMod and unmoddedEventHandlers.
    public void ClearChildren()
    {
        // This loop ends only because OnUnmodded removes the node it is given. An OnUnmodded that
        // left the node in place would repeat on the same child forever.
        while (Children.Count > 0)
        {
            // Note that this runs through from newest to oldest. That way, if you have an A -> B + B and you clear B it will remove the A relationship before the second B is cleared.
            // If we don't do this, we could potentially still have the A and a child A when doing implants.
            Children.Last.Value.UndoMod(this);
            OnUnmodded(Children.Last);
        }

        Children.Clear();
    }

    // *------------* Stored Information *------------*
    // This stores basic bits of information that each card should have.

    // Title of the card to show the player.
    public string Title { get; set; }
    // What kind of card it is.
    public string DrawableClass { get; set; }
    // Description of the card to show the player.
    public string Description { get; set; }
    // The class of the card (limited).
    public CardClass CardClass { get; set; }
    // Texture for the card for the player to see.
    public string CardImage { get; set; }
    // Track which faction this card goes to. Probably not very flexible right now, but we'll see.
    public Faction Faction { get; protected set; }

    // *------------* Instance Information *------------*

    // Track whether the card has been deployed.
    public bool IsDeployed { get; set; }

    // Track whether the card has been targeted, mostly for handling menus.
    private bool _isTargeted;
    public bool IsTargeted 
    { 
        get 
        {
            // Also true while the card is deployed but not yet placed (IsDeployed set,
            // IsCurrentlyDeployed not), and setting IsTargeted to false does not change that.
            if (_isTargeted)
                return true;
            if (IsDeployed && !IsCurrentlyDeployed)
                return true;
            return false;
        } 
        set 
        {
            _isTargeted = value;
        }
    }

    // The name of the class, used for switching effects.
    public string InternalClassName { get; protected set; }

    // The name of the superclass, used for switching effects.
    public string DrawableSuperClass { get; protected set; }

    public bool IsImportant;

    // *------------* Tests *------------*

    // Determines if the card can be placed or not.
    // Used for 'anywhere', 'on fight', etc.
    public TargetedTest TestCanPlaceOptIn;
    public TargetedTest TestCanPlaceOptOut;

    // Determines if the card can be used or not.
    // This is the same as above, for non-targeted cards.
    public BasicTest TestCanUseOptIn;
    public BasicTest TestCanUseOptOut;

    // Determines if the card can target for combat or not.
    // Honestly there probably isn't a need for specific defense/attacking targeting tests,
    // at least not at the model level.
    public TargetedTest TestCanTargetForCombatOptIn;
    public TargetedTest TestCanTargetForCombatOptOut;

    // BeTargeted tests are performed on the object the card is targeting.
    public TargetedTest TestCanBeTargetedForCombatOptOut;

    // Determines if the card can target for effects or not.
    public TargetedTest TestCanTargetForEffectsOptIn;
    public TargetedTest TestCanTargetForEffectsOptOut;

    public TargetedTest TestCanBeTargetedForEffectsOptOut;

    public delegate bool BasicTest();
    public delegate bool TargetedTest(CardModel other);

    // Most cards are simple and will just allow everything.
    // The few cards that also add ON restrictions can do so by adding a
    // test to the Place test... (overriding the At and Anywhere tests)

    protected virtual void InitialiseTests()
    {
        // Each test gets one base handler, so the delegates are never null when the Can* methods
        // call GetInvocationList. Subclasses add to them with += after calling base.
        TestCanPlaceOptIn += _canPlaceOptIn;
        TestCanPlaceOptOut += _canPlaceOptOut;
        TestCanUseOptIn += _canUseOptIn;
        TestCanUseOptOut += _canUseOptOut;
        TestCanTargetForCombatOptIn += _canTargetForCombatOptIn;
        TestCanTargetForCombatOptOut += _canTargetForCombatOptOut;
        TestCanBeTargetedForCombatOptOut += _canBeTargetedForCombatOptOut;
        TestCanTargetForEffectsOptIn += _canTargetForEffectsOptIn;
        TestCanTargetForEffectsOptOut += _canTargetForEffectsOptOut;
        TestCanBeTargetedForEffectsOptOut += _canBeTargetedForEffectsOptOut;
    }

    private bool _canPlaceOptIn(CardModel other)
    {
        return false;
    }

    private bool _canPlaceOptOut(CardModel other)
    {
        return true;
    }

    private bool _canUseOptIn()
    {
        return false;
    }

    private bool _canUseOptOut()
    {
        return true;
    }

    private bool _canTargetForCombatOptIn(CardModel other)
    {
        return false;
    }

    private bool _canTargetForCombatOptOut(CardModel other)
    {
        return true;
    }

    private bool _canBeTargetedForCombatOptOut(CardModel other)
    {
        return true;
    }

    private bool _canTargetForEffectsOptIn(CardModel other)
    {
        return false;
    }

    private bool _canTargetForEffectsOptOut(CardModel other)
    {
        return true;
    }

    private bool _canBeTargetedForEffectsOptOut(CardModel other)
    {
        return true;
    }

    // *------------* Event Handlers *------------*

    // Setup event handler delegates.
    public delegate void CardEvent();
    public delegate void TargetedEvent(CardModel target);
    public delegate void TargetedChildEvent(LinkedListNode<CardModel> child);
    public delegate void CombatEvent(Fight fight);

    // Handles effects that occur on a turn being started
    // Cards will update this to start unit timers, handout free drawables etc.
    public CardEvent OnTurnStart;

    // Handles effects occurring when a turn ends.
    // Cards will update this to decrement unit timers etc.
    public CardEvent OnTurnEnd;

    // Handles effets when something is placed on the card.
    // Drawables use this to modify their host to have better or more stats etc.
    public TargetedEvent OnPlace;

    // Handles effects that occur when a card with no specific target is used.
    public CardEvent OnUse;

    // Handles effects that occur when a card is used to target something else.
    // This generally does target-specific actions.
    public TargetedEvent OnUseTargeted;

    // Called whenever the card is badly damaged (used and killed, or killed by itself).
    // The final thing that should happen to the card.
    public CardEvent OnDie;

    // Handles the card dealing a finishing blow to another card.
    // NOTE: Has basically no use at the moment, might be redundant but serves 
    // as a way to point out when a card has been killed to units and drawables.
    public TargetedEvent OnKill;

    // Handles something getting put into or onto this card
    // Used to allow implants and mods etc. to work.
    public TargetedEvent DoMod;
    public TargetedEvent UndoMod;

    // Lets something know when it has been modded.
    public TargetedEvent OnModded;

    // Lets something know when it has been unmodded.
    public TargetedChildEvent OnUnmodded;

    // Called when a card is selected to perform its attack in combat.
    public CombatEvent DoAttack;

    // Called when a card is selected to defend in combat.
    public CombatEvent DoDefend;

    // Called after the attacker has inflicted damage
    public CombatEvent OnAttacked;

    // Called after the defender has taken damage
    public CombatEvent OnDefended;

    // Setup the virtual function event handlers
    protected virtual void InitialiseEventHandlers()
    {
        // Setup the event handling functions
        OnTurnStart = _onTurnStart;
        // Handlers are assigned with =, which replaces anything set earlier, whereas
        // InitialiseTests uses +=. A subclass override should call base first and then assign or
        // chain its own handlers.
        OnTurnEnd = _onTurnEnd;
        OnPlace = _onPlace;
        OnUse = _onUse;
        OnUseTargeted = _onUseTargeted;
        OnDie = _onDie;
        OnKill = _onKill;
        DoMod = _doMod;
        UndoMod = _undoMod;
        OnModded = _onModded;
        OnUnmodded = _onUnmodded;
        DoAttack = _doAttack;
        DoDefend = _doDefend;
        OnAttacked = _onAttacked;
        OnDefended = _onDefended;
    }

    // Sets the flags on the card. Virtual function for overriding in subclasses.
    protected virtual void InitialiseFlags()
    {
        IsDeployed = false;
        IsTargeted = false;
        InternalClassName = "Base";
        Faction = global::Faction.Neutral;
    }

    // *------------* Property helpers *------------*

    // Get the placement text for a card, if the card is a 'place' card.
    // Override in derived classes for additional behaviour.
    public virtual string GetPlacementText()
    {
        return null;
    }

    // Get a string representing all of this card's traits.
    public string GetTraitsText()
    {
        if (traits == null)
            return null;

        string[] allTraits = traits.GetDisplayNames();
        if (allTraits == null)
            return null;

        // Joins the shown names with ", ", so "A" and "B" give "A, B".
        var result = new System.Text.StringBuilder(allTraits[0]);
        for (int i = 1; i < allTraits.Length; i++)
        {
            result.Append(", ");
            result.Append(allTraits[i]);
        }
        return result.ToString();
    }

    // *------------* Helpers *------------*

    // Determines if something can be placed on this card
    public bool CanPlace(CardModel target)
    {
        bool result = false;

        // A test passes only if at least one opt-in delegate returns true and then every opt-out
        // delegate returns true. The base opt-in always returns false, so nothing can be placed on
        // this card until a subclass adds an opt-in test that accepts the target.
        // GetInvocationList needs a non-null delegate, and InitialiseTests provides one by
        // registering a base handler in each.
        foreach (TargetedTest test in TestCanPlaceOptIn.GetInvocationList())
            if (test(target))
            {
                result = true;
                break;
            }

        if (result)
            foreach (TargetedTest test in TestCanPlaceOptOut.GetInvocationList())
                if (!test(target))
                {
                    result = false;
                    break;
                }

        return result;
    }

    // Determines if this card can be used.
    public bool CanUse()
    {
        bool result = false;

        foreach (BasicTest test in TestCanUseOptIn.GetInvocationList())
            if (test())
            {
                result = true;
                break;
            }

        if (result)
            foreach (BasicTest test in TestCanUseOptOut.GetInvocationList())
                if (!test())
                {
                    result = false;
                    break;
                }

        return result;
    }

    // Determines if a card can target for combat.
    public bool CanTargetForCombat(CardModel other)
    {
        bool result = false;

        // A null target always yields false without running any test.
        if (other != null)
        {
            foreach (TargetedTest test in TestCanTargetForCombatOptIn.GetInvocationList())
                if (test(other))
                {
                    result = true;
                    break;
                }

            if (result)
                foreach (TargetedTest test in TestCanTargetForCombatOptOut.GetInvocationList())
                    if (!test(other))
                    {
                        result = false;
                        break;
                    }

            // The third stage runs the other card's BeTargeted opt-out tests, passing this card,
            // so the target can veto being attacked whatever the attacker's own tests allow.
            if (result)
                foreach (TargetedTest test in other.TestCanBeTargetedForCombatOptOut.GetInvocationList())
                    if (!test(this))
                    {
                        result = false;
                        break;
                    }
        }

        return result;
    }

    // Determines if a card can target for effects.
    public bool CanTargetForEffects(CardModel other)
    {
        bool result = false;

        if (other != null)
        {
            foreach (TargetedTest test in TestCanTargetForEffectsOptIn.GetInvocationList())
                if (test(other))
                {
                    result = true;
                    break;
                }

            if (result)
                foreach (TargetedTest test in TestCanTargetForEffectsOptOut.GetInvocationList())
                    if (!test(other))
                    {
                        result = false;
                        break;
                    }

            if (result)
                foreach (TargetedTest test in other.TestCanBeTargetedForEffectsOptOut.GetInvocationList())
                    if (!test(this))
                    {
                        result = false;
                        break;
                    }
        }

        return result;
    }

    // ***** Placing *****

    // Total number of potential places for the card
    // SLOW: Most recalculations won't give the right answer, should use cache only
    // This is due to placing places having special requirements, e.g. will only attack certain types of units.
    // I suppose we could always just maintain an array of those valid cards in each case.
    private int GetNumValidPlacementSlots()
    {
        // Counts without building or sorting a list. Returns zero when there is no current duel or
        // no active card list.
        int result = 0;

        if (Duel.Current != null && Duel.Current.ActiveCards != null)
            foreach (CardModel card in Duel.Current.ActiveCards)
                if (CanPlace(card))
                    result++;

        return result;
    }

    // All potential places for the card
    // SLOW: Most recalculations won't give the right answer, should use cache only
    // This is due to placing places having special requirements, e.g. will only attack certain types of units.
    // I suppose we could always just maintain an array of those valid cards in each case.
    private CardModel[] GetValidPlacementSlots()
    {
        List<CardModel> result = new List<CardModel>();

        if (Duel.Current != null && Duel.Current.ActiveCards != null)
            foreach (CardModel card in Duel.Current.ActiveCards)
                if (CanPlace(card))
                    result.Add(card);

        // Sort if necessary.
        if (PlacementPriorityComparer != null)
            result.Sort(PlacementPriorityComparer);

        return result.ToArray();
    }

    // Sometimes we want to pick a card according to some priority system rather than just a simple priority queue.
    public IComparer<CardModel> PlacementPriorityComparer;
    public IComparer<CardModel> CombatTargetPriorityComparer;
    public IComparer<CardModel> EffectTargetPriorityComparer;

    private int GetNumValidCombatTargets()
    {
        int result = 0;

        if (Duel.Current != null && Duel.Current.ActiveCards != null)
            foreach (CardModel card in Duel.Current.ActiveCards)
                if (CanTargetForCombat(card))
                    result++;

        return result;
    }

    private CardModel[] GetValidCombatTargets()
    {
        List<CardModel> result = new List<CardModel>();

        if (Duel.Current != null && Duel.Current.ActiveCards != null)
            foreach (CardModel card in Duel.Current.ActiveCards)
                if (CanTargetForCombat(card))
                    result.Add(card);

        if (CombatTargetPriorityComparer != null)
            result.Sort(CombatTargetPriorityComparer);
        return result.ToArray();
    }

    private int GetNumValidEffectTargets()
    {
        int result = 0;

        if (Duel.Current != null && Duel.Current.ActiveCards != null)
            foreach (CardModel card in Duel.Current.ActiveCards)
                if (CanTargetForEffects(card))
                    result++;

        return result;
    }

    private CardModel[] GetValidEffectTargets()
    {
        List<CardModel> result = new List<CardModel>();

        if (Duel.Current != null && Duel.Current.ActiveCards != null)
            foreach (CardModel card in Duel.Current.ActiveCards)
                if (CanTargetForEffects(card))
                    result.Add(card);

        if (EffectTargetPriorityComparer != null)
            result.Sort(EffectTargetPriorityComparer);
        return result.ToArray();
    }

    // Gets the target based upon some assumptions about the game state.
    public void Target(CardModel target)
    {
        // A deployed card that is not yet on the table is placed through the duel manager. Any
        // other card fires its targeted-use handler.
        if (IsDeployed && !IsCurrentlyDeployed)
        {
            // Attempt to play this card.
            DuelManager.Instance.DuelAction_PlaceCard(this, target);
        }
        else
        {
            OnUseTargeted(target);
        }
    }

    // Get the number of targets for the card.
    public int GetNumTargets()
    {
        // Combat and effect counts are summed, so a card valid for both is counted twice and the
        // total can exceed the length of GetTargets().
        if (IsDeployed && !IsCurrentlyDeployed)
            return GetNumValidPlacementSlots();
        else
            return GetNumValidCombatTargets() + GetNumValidEffectTargets();
    }

    // Get an array of potential targets.
    public CardModel[] GetTargets()
    {
        // Branch order matters. Pending placement wins, then the "EnemyEffects" duel state forces
        // effect targets, then a deployed card gets combat targets. An undeployed card prefers
        // effect targets whenever any exist.
        if (IsDeployed && !IsCurrentlyDeployed)
        {
            return GetValidPlacementSlots();
        }
        else if (Duel.Current.CurrentState == "EnemyEffects")
        {
            return GetValidEffectTargets();
        }
        else if (IsDeployed)
        {
            return GetValidCombatTargets();
        }
        else if (GetNumValidEffectTargets() != 0)
        {
            return GetValidEffectTargets();
        }
        else
        {
            return GetValidCombatTargets();
        }
    }

    // Get the first target of a target array.
    public CardModel GetFirstTarget()
    {
        // The list is sorted by the matching priority comparer when one is set, so this is the
        // highest-priority target. Returns null when there are none.
        CardModel[] validTargets = GetTargets();
        if (validTargets != null && validTargets.Length > 0)
            return validTargets[0];
        return null;
    }

    // *------------* Event Handlers *------------*

    private void _onTurnStart()
    {

    }

    private void _onTurnEnd()
    {

    }

    private void _onPlace(CardModel target)
    {
        // This ends the pending-placement state that Target, GetTargets, GetNumTargets and
        // IsTargeted detect as IsDeployed && !IsCurrentlyDeployed.
        IsCurrentlyDeployed = true;
    }

    private void _onUse()
    {

    }

    private void _onUseTargeted(CardModel target)
    {

    }

    private void _onDie()
    {
        // Children are cleared first, so their mods are undone on this card before its properties
        // and traits are reset.
        ClearChildren();
        // Faction is read here, before Reset below, because the base InitialiseFlags sets Faction
        // back to Neutral.
        Duel.Current.Factions[Faction].Graveyard.AddTop(this);
        Duel.Current.ActiveCards.Remove(this);

        // Leave the slot.
        CurrentSlot = CardSlot.invalid;

        // Reset flags
        IsCurrentlyDeployed = false;
        // Reset also clears IsDeployed through InitialiseFlags. IsImportant is not touched by it,
        // so the check below still sees the value the card died with.
        Reset();

        // Check if this was the game over card, this will check all combinations. Note that some cards will be destroyed repeatedly rather than be unmoddable as things go on.
        if (IsImportant)
            DuelManager.Instance.DuelAction_CheckDuelConditions();
    }

    private void _onKill(CardModel target)
    {

    }

    private void _doMod(CardModel target)
    {
        // Only traits the target lacked are added and recorded, so UndoMod later removes just what
        // this mod introduced and leaves traits the target already had. additiveTraits and
        // subtractiveTraits are set only by Initialise, which must run before this handler.
        foreach (CardTraitHandle trait in additiveTraits)
        {
            if (!target.traits.Contains(trait))
            {
                target.traits.Add(trait);
                appliedAdditiveTraits.AddLast(trait);
            }
        }

        // Subtractive traits are recorded only if the target has them. They are disabled rather
        // than removed, so the same instance can be re-enabled on undo.
        foreach (CardTraitHandle trait in subtractiveTraits)
        {
            if (target.traits.Contains(trait))
            {
                // Subtractive traits are disabled on the target and re-enabled when the mod is undone.
                target.traits[trait].Enabled = false;
                appliedSubtractiveTraits.AddLast(trait);
            }
        }
    }

    private void _undoMod(CardModel target)
    {
        // The recorded lists belong to the modding card, not to the target, and are emptied here.
        // Each recorded subtractive handle must still be in the target's dictionary, because the
        // indexer returns null for a missing key.
        foreach (CardTraitHandle trait in appliedAdditiveTraits)
            target.traits.Remove(trait);
        appliedAdditiveTraits.Clear();

        foreach (CardTraitHandle trait in appliedSubtractiveTraits)
            target.traits[trait].Enabled = true;
        appliedSubtractiveTraits.Clear();
    }

    private void _onModded(CardModel target)
    {
        // New children go to the end, giving the oldest-to-newest order that ClearChildren walks
        // backwards.
        Children.AddLast(target);
    }

    private void _onUnmodded(LinkedListNode<CardModel> child)
    {
        // The node is removed before the child's OnDie runs, which is what lets the loop in
        // ClearChildren advance.
        Children.Remove(child);
        child.Value.OnDie();
    }

    private void _doAttack(Fight fight)
    {

    }

    private void _doDefend(Fight fight)
    {

    }

    private void _onAttacked(Fight fight)
    {

    }

    private void _onDefended(Fight fight)
    {

    }

    // *------------* Initialisation *------------*

    // Each card model defines how to copy the intermediate card to the required customised version.
    // This means each card type can setup properties that it uses (and it knows the most about).
    // For example, a property might look slightly different between two different card models.
    
    // Initialise information about the card. Override or replace to modify certain bits of behaviour.
    public virtual void Initialise(Card intermediate)
    {
        Title = intermediate.title;
        DrawableClass = intermediate.drawableClass;
        Description = intermediate.description;
        CardClass = intermediate.cardClass;
        CardImage = intermediate.texture;
        // Copy properties and traits, which define the behaviour of the card.
        foreach (CustomIntProperty property in intermediate.customIntProperties)
            intProperties.Add(property.name, new CardProperty<int>(property.value, property.icon));
        foreach (CustomFloatProperty property in intermediate.customFloatProperties)
            floatProperties.Add(property.name, new CardProperty<float>(property.value, property.icon));
        foreach (CustomStringProperty property in intermediate.customStringProperties)
            stringProperties.Add(property.name, new CardProperty<string>(property.value, property.icon));
        // Duplicate handles in the intermediate are ignored by TraitDictionary.Add.
        foreach (CardTraitHandle trait in intermediate.traits)
            traits.Add(trait, traitFactory[trait]);

        // Only the array references are stored, so this card shares these arrays with the
        // intermediate. They are what DoMod iterates.
        additiveTraits = intermediate.additiveTraits;
        subtractiveTraits = intermediate.subtractiveTraits;
    }

    // Reset the card to default.
    public virtual void Reset()
    {
        // Flags are reset first, and traits are reattached last so they attach to the reset
        // property values.
        InitialiseFlags();

        // Detach all traits while the properties are reset.
        traits.DisableAll();

        // Flags and properties, not including basic things like display name.
        foreach (CardProperty<int> property in intProperties.Values.ToArray())
            property.Reset();

        foreach (CardProperty<float> property in floatProperties.Values.ToArray())
            property.Reset();

        foreach (CardProperty<string> property in stringProperties.Values.ToArray())
            property.Reset();

        traits.EnableAll();
    }

    // *------------* Play Area *------------*

    // Each card contains whichever table slot it is assigned to, for 
    // convenient querying and management. Certainly required for drawables.

    public CardSlot CurrentSlot
    {
        get
        {
            return currentSlot;
        }
        set
        {
            // Assigning an invalid slot updates no table view.
            currentSlot = value;
            // Assign the model to the corresponding table view.
            if (currentSlot.IsValid)
                TableController.Current.GetTableView(currentSlot).Model = this;
        }
    }

    private CardSlot currentSlot = CardSlot.invalid;
}
