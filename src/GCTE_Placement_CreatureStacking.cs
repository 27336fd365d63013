/*
 * Lets identical enemy creatures stack on one board card. A copy placed onto a matching card in
 * EnemyDeploy becomes its mod and raises the host's "stackDepth". Each increase adds the base
 * health and attack again. Placing onto an empty slot works like basic creature placement.
 * Attaching a different mod swaps the host to the basic combat trait, and removing that mod swaps
 * it back. Enable captures the model's DoMod and UndoMod and installs its own UndoMod; Disable
 * restores both and strips the depth property.
 */
using System;
using System.Collections.Generic;

internal class GCTE_Placement_CreatureStacking : CardTrait
{
    /// <summary>
    /// This and _oldUndoMod hold the delegates the model had before Enable, so Disable can write
    /// them back.
    /// </summary>
    private CardModel.TargetedEvent _oldDoMod;
    private CardModel.TargetedEvent _oldUndoMod;
    private PropertyChangeHandler<int> _onStackDepthChange;
    private CardModel.TargetedTest _canPlaceOptIn;
    private CardModel.TargetedEvent _onPlace;
    private CardModel.TargetedEvent _undoMod;
    private CardModel.TargetedEvent _onModded;
    private CardModel.TargetedChildEvent _onUnmodded;
    private PlacementPriorityComparer _placementPriorityComparer = new PlacementPriorityComparer();

    /// <summary>
    /// This is the depth at which a host stops accepting further copies.
    /// </summary>
    public int MaxStackDepth = 5;

    public GCTE_Placement_CreatureStacking()
    {
        _onStackDepthChange = OnStackDepthChange;
        _canPlaceOptIn = CanPlaceOptIn;
        _onPlace = OnPlace;
        _undoMod = UndoMod;
        _onModded = OnModded;
        // Adapts the child-event signature by passing the child's Value on to OnUnmodded.
        _onUnmodded = child => OnUnmodded(child.Value);
        Name = "Stacking";
        ShowName = true;
    }

    /// <summary>
    /// Only rises in depth change the stats; a decrease leaves health and attack as they are.
    /// </summary>
    private void OnStackDepthChange(int pre, int post)
    {
        try
        {
            if (post > pre) // Apply health and attack bonus for each stack depth iteration
            {
                // Each added level adds one base value. For example, with base health 4 and
                // current health 4, going from depth 1 to 3 adds 4 * 2 for a health of 12.
                int stackDepthBonus = post - pre;
                Model.intProperties["health"].Value += Model.intProperties["health"].BaseValue * stackDepthBonus;
                Model.intProperties["attack"].Value += Model.intProperties["attack"].BaseValue * stackDepthBonus;
            }
        }
        catch { }
    }

    public bool CanPlaceOptIn(CardModel target)
    {
        if (target.CurrentSlot.row != CardRow.EnemyDeploy)
            return false;

        // An empty slot passes straight through. An occupied target must be an enemy of the same
        // class and title that also carries this stacking trait.
        if (target.CardClass != CardClass.Null)
        {
            if (target.Faction != Faction.Enemy)
                return false;

            if (target.InternalClassName != Model.InternalClassName)
                return false;

            if (target.Title != Model.Title)
                return false;

            if (!target.traits.Contains(CardTraitHandle.GCTE_Placement_CreatureStacking))
                return false;

            // A host with a depth property is refused at MaxStackDepth, so depth 5 rejects the
            // sixth copy. A host without the property is refused if it already holds any mod.
            if (target.intProperties.ContainsKey("stackDepth"))
            {
                if (target.intProperties["stackDepth"].Value == MaxStackDepth)
                    return false;
            }
            else
            {
                if (target.Children.Count > 0)
                    return false;
            }
        }

        return true;
    }

    private void OnPlace(CardModel target)
    {
        // Same class means stacking: this card becomes a mod of the target and the host counts it
        // in OnModded. Any other class, which is an empty slot after CanPlaceOptIn, means normal
        // placement.
        if (target.InternalClassName == Model.InternalClassName)
        {
            Model.DoMod(target);
            target.OnModded(Model);
        }
        else
        {
            Model.CurrentSlot = target.CurrentSlot;
            target.CurrentSlot = CardSlot.invalid;
            // Here the card joins ActiveCards before the placeholder's mods are moved onto it.
            Duel.Current.ActiveCards.AddLast(Model);

            CardModel[] mods = target.Children.ToArray();
            target.ClearChildren();

            foreach (CardModel mod in mods)
            {
                mod.DoMod(Model);
                Model.OnModded(mod);
            }

            target.OnDie();
        }
    }

    /// <summary>
    /// Installed as the model's UndoMod, so detaching this copy from a host lowers the host's
    /// depth. At 1 the property is removed, which leaves a lone card with no depth entry.
    /// </summary>
    public void UndoMod(CardModel target)
    {
        if (target.intProperties.ContainsKey("stackDepth"))
        {
            target.intProperties["stackDepth"].Value--;
            if (target.intProperties["stackDepth"].Value == 1)
            {
                target.intProperties.Remove("stackDepth");
            }
        }
    }

    public void OnModded(CardModel target)
    {
        // The first matching copy creates the depth at 1 and subscribes the bonus handler; the
        // increment then takes it to 2. That is one extra base health and attack.
        if (target.Title == Model.Title)
        {
            if (!Model.intProperties.ContainsKey("stackDepth"))
            {
                CardProperty<int> property = new CardProperty<int>(1, CardIconHandle.Stack);
                Model.intProperties.Add("stackDepth", property);
                property.OnPropertyChange += _onStackDepthChange;
            }
            Model.intProperties["stackDepth"].Value++;
        }
        else
        {
            // A mod with a different title turns the host into a plain creature: stacking combat
            // is swapped for basic combat and the depth entry is dropped.
            Model.traits.Remove(CardTraitHandle.GCTE_Combat_CreatureStacking);
            Model.traits.Add(CardTraitHandle.GCTE_Combat_CreatureBasic);
            Model.intProperties.Remove("stackDepth");
        }
    }

    public void OnUnmodded(CardModel target)
    {
        // Removing a mod with a different title undoes that swap and re-adds the stacking
        // placement trait.
        if (target.Title != Model.Title)
        {
            Model.traits.Remove(CardTraitHandle.GCTE_Combat_CreatureBasic);
            Model.traits.Add(CardTraitHandle.GCTE_Combat_CreatureStacking);
            Model.traits.Add(CardTraitHandle.GCTE_Placement_CreatureStacking);
        }
    }

    protected override void Enable()
    {
        Model.TestCanPlaceOptIn += _canPlaceOptIn;
        Model.OnPlace += _onPlace;
        Model.OnModded += _onModded;
        Model.OnUnmodded += _onUnmodded;
        _oldDoMod = Model.DoMod;
        _oldUndoMod = Model.UndoMod;
        Model.UndoMod = _undoMod;
        Model.PlacementPriorityComparer = _placementPriorityComparer;
        base.Enable();
    }

    protected override void Disable()
    {
        // The depth property is removed before the handlers are detached.
        if (Model.intProperties.ContainsKey("stackDepth"))
        {
            Model.intProperties.Remove("stackDepth");
        }
        Model.TestCanPlaceOptIn -= _canPlaceOptIn;
        Model.OnPlace -= _onPlace;
        Model.OnModded -= _onModded;
        Model.OnUnmodded -= _onUnmodded;
        Model.DoMod = _oldDoMod;
        Model.UndoMod = _oldUndoMod;
        Model.PlacementPriorityComparer = null;
        base.Disable();
    }

    public class PlacementPriorityComparer : IComparer<CardModel>
    {
        public int Compare(CardModel x, CardModel y)
        {
            // Targets are ordered by column, ascending.
            return x.CurrentSlot.column - y.CurrentSlot.column;
        }
    }
}
