/*
 * A creature mod that attaches to a childless card in the EnemyDeploy row. Its death does not
 * remove it immediately: OnDie is replaced to set a pending flag, and at the next turn end the
 * card is cleared, moved to the enemy graveyard, removed from play and reset. The duel conditions
 * are then checked. Disable puts back the original OnDie and the default comparer slot.
 */
using System.Collections.Generic;


internal class GCTE_Placement_ModCreatureBasic : CardTrait
{
    /// <summary>
    /// Holds the model's OnDie as it was before Enable; while enabled, OnDie is replaced outright
    /// rather than added to.
    /// </summary>
    private CardModel.CardEvent _onDiePrevious;
    /// <summary>
    /// Set by a death and cleared either by the turn-end cleanup or by the card being applied as a
    /// mod again.
    /// </summary>
    private bool _modPending;
    private CardModel.TargetedTest _canPlace;
    private CardModel.TargetedEvent _onPlace;
    private CardModel.TargetedEvent _doMod;
    private CardModel.CardEvent _onDie;
    private CardModel.CardEvent _onTurnEnd;
    private PlacementPriorityComparer _placementPriorityComparer = new PlacementPriorityComparer();

    public GCTE_Placement_ModCreatureBasic()
    {
        _canPlace = CanPlace;
        _onPlace = OnPlace;
        _onDie = OnDie;
        _onTurnEnd = OnTurnEnd;
        _doMod = DoMod;
    }

    public bool CanPlace(CardModel target)
    {
        // The target's class is not checked, so any card in this row with no children qualifies,
        // including an empty slot.
        if (target.CurrentSlot.row != CardRow.EnemyDeploy)
            return false;

        if (target.Children.Count > 0)
            return false;

        return true;
    }

    private void OnPlace(CardModel target)
    {
        Model.DoMod(target);
        target.OnModded(Model);
    }

    /// <summary>
    /// Runs as part of Model.DoMod, so attaching the card again cancels any cleanup still pending
    /// from an earlier death.
    /// </summary>
    private void DoMod(CardModel target)
    {
        _modPending = false;
    }

    private void OnDie()
    {
        // Death only marks the card. Because OnDie was overwritten in Enable, the die handlers it
        // held before are not called while this trait is enabled.
        _modPending = true;
    }

    private void OnTurnEnd()
    {
        if (_modPending)
        {
            // The card stays in ActiveCards until its turn ends. The condition check runs last so
            // that it sees the card already removed and reset.
            Model.ClearChildren();
            Duel.Current.Factions[Faction.Enemy].Graveyard.AddTop(Model);
            Duel.Current.ActiveCards.Remove(Model);
            Model.IsCurrentlyDeployed = false;
            Model.Reset();
            DuelManager.Instance.DuelAction_CheckDuelConditions();
            _modPending = false;
        }
    }

    protected override void Enable()
    {
        base.Enable();
        Model.TestCanPlaceOptIn += _canPlace;
        Model.OnPlace += _onPlace;
        Model.DoMod += _doMod;
        Model.OnTurnEnd += _onTurnEnd;
        _onDiePrevious = Model.OnDie;
        // Uses assignment instead of +=, so this handler replaces whatever OnDie held; the old
        // value is kept in _onDiePrevious.
        Model.OnDie = _onDie;
        Model.PlacementPriorityComparer = _placementPriorityComparer;
    }

    protected override void Disable()
    {
        base.Disable();
        Model.TestCanPlaceOptIn -= _canPlace;
        Model.OnPlace -= _onPlace;
        Model.DoMod -= _doMod;
        Model.OnTurnEnd -= _onTurnEnd;
        Model.OnDie = _onDiePrevious;
        _onDiePrevious = null;
        Model.PlacementPriorityComparer = null;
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
