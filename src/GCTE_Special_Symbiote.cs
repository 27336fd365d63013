/*
 * A parasite card that either rides a creature host as a mod or occupies an enemy deploy slot by
 * itself. When riding a host, DoMod adds its attack, health and armour to the host, and UndoMod
 * subtracts them. Enable replaces the card's OnDie, so the death of the symbiote, or of the card
 * it is attached to, runs OnDie here. When attached, that handler looks for a fresh host or empty
 * slot through CanPlace and places itself on the best one by the placement comparer. If there is
 * nowhere to go, or it stands alone, it goes to the enemy graveyard.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Trait for a parasite that gives its stats to a zombie creature host and moves to another host
/// when that host dies.
/// </summary>
class GCTE_Special_Symbiote : CardTrait
{
    private CardModel.CardEvent _onDiePrevious;
    /// <summary>
    /// True while riding a creature host; false while the symbiote holds a slot by itself.
    /// </summary>
    private bool _attached;
    private CardModel _host; //valid while attached
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;
    private CardModel.TargetedEvent _doMod;
    private CardModel.TargetedEvent _undoMod;
    private CardModel.CardEvent _onDie;
    private CardModel.TargetedTest _testCanTargetOptIn;
    private CardModel.TargetedEvent _onUseTargeted;
    private PlacementPriorityComparer _placementPriorityComparer = new PlacementPriorityComparer();
    private TargetPriorityComparer _targetPriorityComparer = new TargetPriorityComparer();

    public class PlacementPriorityComparer : IComparer<CardModel>
    {
        public PlacementPriorityComparer()
        {
        }

        public int Compare(CardModel x, CardModel y)
        {
            // Example: a creature in column 3 scores 3 and a non-creature in column 1 scores 10,
            // so the creature sorts first; a non-creature in column 0 scores 0 and still sorts
            // ahead of any creature.
            int xIndex = x.InternalClassName == "Creature" ? x.CurrentSlot.column : x.CurrentSlot.column * 10;
            int yIndex = y.InternalClassName == "Creature" ? y.CurrentSlot.column : y.CurrentSlot.column * 10;
            return xIndex - yIndex;
        }
    }
    public class TargetPriorityComparer : IComparer<CardModel>
    {
        public TargetPriorityComparer()
        {
        }

        public int Compare(CardModel x, CardModel y)
        {
            // Ascending column order; column 0 comes first.
            int xIndex = x.CurrentSlot.column;
            int yIndex = y.CurrentSlot.column;
            return xIndex - yIndex;
        }
    }

    public GCTE_Special_Symbiote()
    {
        _canPlace = new CardModel.TargetedTest(CanPlace);
        _onPlace = new CardModel.TargetedEvent(OnPlace);
        _doMod = new CardModel.TargetedEvent(DoMod);
        _undoMod = new CardModel.TargetedEvent(UndoMod);
        _onDie = new CardModel.CardEvent(OnDie);
        _onDiePrevious = null;
        _testCanTargetOptIn = new CardModel.TargetedTest(TestCanTargetOptIn);
        _onUseTargeted = new CardModel.TargetedEvent(OnUseTargeted);
        base.Name = "Symbiote";
        base.ShowName = true;
    }

    public bool CanPlace(CardModel target)
    {
        // OnDie searches while _host still points at the dying host, so this line stops the
        // symbiote from choosing that host again.
        if (_host != null && target == _host)
        {
            return false;
        }
        if (target.CardClass != CardClass.Null) //not the null card
        {
            if (target.Faction != Faction.Enemy)
            {
                return false;
            }

            if (target.InternalClassName != "Creature")//nut not a host (creature)
            {
                return false;
            }

            if (!target.CurrentSlot.IsValid)//is a card (not deck)
            {
                return false;
            }
            CardRow row = target.CurrentSlot.row;
            if (row != CardRow.EnemyDeploy)//is valid play area
            {
                return false;
            }

            // Only a creature with no children is accepted, so a host never carries this symbiote
            // alongside other mods.
            if (target.Children.Count > 0)//nut not a fresh host (creature)
            {
                return false;
            }
            return true;//is valid host
        }
        // An empty Null slot is accepted only in the enemy deploy row; OnPlace handles that case separately.
        return target.CurrentSlot.row == CardRow.EnemyDeploy; //attaching to the null card goes through a different route (OnPlace)
    }

    void OnPlace(CardModel target)
    {
        if (target.InternalClassName == "Creature")
        {
            _attached = true;
            // Model.DoMod runs the handlers registered on the card, including this trait's DoMod,
            // so the host gains the symbiote's attack, health and armour.
            Model.DoMod(target);
            target.OnModded(Model);
            _host = target;
        }
        else
        {
            _attached = false;
            // The symbiote takes over the Null card's slot. The Null card is moved off the board
            // before it is killed below.
            Model.CurrentSlot = target.CurrentSlot;
            target.CurrentSlot = CardSlot.invalid;
            Duel.Current.ActiveCards.AddLast(Model);
            // The children are copied before ClearChildren empties the collection, then each one
            // is applied as a mod on the symbiote.
            CardModel[] children = target.Children.ToArray();
            target.ClearChildren();
            foreach (CardModel kid in children)
            {
                kid.DoMod(Model);
                Model.OnModded(kid);
            }
            // The Null card dies only after its children have moved to the symbiote.
            target.OnDie();
        }
    }

    public void DoMod(CardModel target)
    {
        target.intProperties["attack"].Value += Model.intProperties["attack"].Value;
        target.intProperties["health"].Value += Model.intProperties["health"].Value;
        target.intProperties["armour"].Value += Model.intProperties["armour"].Value;
    }

    public void UndoMod(CardModel target)
    {
        target.intProperties["attack"].Value -= Model.intProperties["attack"].Value;
        target.intProperties["health"].Value -= Model.intProperties["health"].Value;
        target.intProperties["armour"].Value -= Model.intProperties["armour"].Value;
    }

    void OnDie() //host or self
    {
        bool moveImmediately = true;
        if (_attached)
        {
            // Only an attached symbiote looks for a new place. CanPlace lets this list include
            // Null cards in the EnemyDeploy row as well as empty creatures.
            List<CardModel> possiblePlaces = new List<CardModel>();
            foreach (CardModel card in Duel.Current.ActiveCards)
            {
                if (CanPlace(card))
                {
                    possiblePlaces.Add(card);
                }
            }
            if (possiblePlaces.Count > 0)
            {
                // After the ascending sort, the first element has the lowest score from
                // PlacementPriorityComparer, so creatures in low columns are preferred.
                possiblePlaces.Sort(_placementPriorityComparer); //sort by closest to most position to avoid change
                DuelManager.Instance.DuelAction_PlaceCard(Model, possiblePlaces.First());
                moveImmediately = false;
            }
            // Cleared only after the search, so CanPlace could still exclude the host that was
            // dying.
            _host = null;
        }

        if (moveImmediately)
        {
            // Reached by a symbiote standing alone, or by an attached one with no valid place;
            // duel conditions are rechecked after it leaves ActiveCards.
            Model.ClearChildren();
            Duel.Current.Factions[Faction.Enemy].Graveyard.AddTop(base.Model);
            Duel.Current.ActiveCards.Remove(base.Model);
            base.Model.IsCurrentlyDeployed = false;
            base.Model.Reset();
            DuelManager.Instance.DuelAction_CheckDuelConditions();
            _attached = false;
        }
        //else placing host will kill self via failure to be in an empty Enemy row
    }

    public bool TestCanTargetOptIn(CardModel target)
    {
        // The card-level placement test runs first; the checks below narrow targets to other enemy
        // creatures in the symbiote's own row.
        if (!Model.CanPlace(target))
        {
            return false;
        }
        if (target == Model)
        {
            return false; //do not attach to self
        }
        if (target.CurrentSlot.row != Model.CurrentSlot.row)
        {
            return false; //only attach in same row - not an enemy target
        }
        if (target.Faction != Faction.Enemy)
        {
            return false;
        }
        if (target.InternalClassName != "Creature")
        {
            return false; //only attach to creatures
        }
        // A symbiote that carries children, such as mods taken over from a Null card in OnPlace,
        // offers no targets.
        if (Model.Children.Count > 0)
        {
            return false; //no empty slot
        }

        return true;
    }

    public void OnUseTargeted(CardModel target)
    {
        // Attaching happens only in the "EnemyEffects" state; a targeted use in any other state
        // does nothing here.
        if (Duel.Current.CurrentState == "EnemyEffects")
        {
            DuelManager.Instance.DuelAction_AttachTo(Model, target);
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanPlaceOptIn += _canPlace;
        Model.OnPlace += _onPlace;
        Model.DoMod += _doMod;
        Model.UndoMod += _undoMod;
        Model.TestCanTargetForEffectsOptIn += _testCanTargetOptIn;
        Model.OnUseTargeted += _onUseTargeted;
        // OnDie is assigned, not added to, so earlier death handlers on the card do not run while
        // this trait is enabled; Disable puts the saved handler back.
        _onDiePrevious = Model.OnDie;
        Model.OnDie = _onDie;
        Model.PlacementPriorityComparer = _placementPriorityComparer;
        Model.EffectTargetPriorityComparer = _targetPriorityComparer;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanPlaceOptIn -= _canPlace;
        Model.OnPlace -= _onPlace;
        Model.DoMod -= _doMod;
        Model.UndoMod -= _undoMod;
        Model.TestCanTargetForEffectsOptIn -= _testCanTargetOptIn;
        Model.OnUseTargeted -= _onUseTargeted;


        // This restore depends on Enable having run first; a second Enable without a Disable in
        // between would save this trait's own handler as the previous one.
        Model.OnDie = _onDiePrevious;
        _onDiePrevious = null;
        Model.PlacementPriorityComparer = null;
        Model.EffectTargetPriorityComparer = null;
    }
}
