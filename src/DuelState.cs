using UnityEngine;

public class DuelState
{
  public DuelState()
  {
    Complete = false;
  }

  // Set when the controlling faction is done and would like to move to the next state.
  public bool Complete { get; set; }

  // Should be set to give some way of referring to a given state.
  public string Name { get; protected set; }

  // Should be set to state the next state to transition to upon completion.
  public string Next { get; protected set; }

  // Should be set to state which scene state should be used when focused.
  public string DefaultUIState { get; protected set; }

  // Should be set to state which faction is controlling.
  public Faction ControllingFaction { get; protected set; }

  // Called when transitioning in.
  public virtual void OnTakeFocus()
  {
    if (DefaultUIState != null)
    {
      SceneManager.Current.SetUIState(DefaultUIState);
    }
  }

  // Called when transitioning out.
  public virtual void OnLoseFocus()
  {
    // Reset here so a state entered again does not finish at once.
    Complete = false;
  }

  // Update, potentially delta-time, same as normal Update().
  public virtual void Update()
  {
  }

  CardModel _playerSelection;
  /// <summary>
  /// The setter only forwards to OnPlayerSelectionChange, so an override that does not store the
  /// value leaves the selection unchanged.
  /// </summary>
  public CardModel PlayerSelection
  {
    get { return _playerSelection; }
    set { OnPlayerSelectionChange(value); }
  }

  public virtual void DoSelectCard(CardModel c) { }

  /// <summary>
  /// The marker moves from the old card to the new one; cards not on the table get no marker.
  /// </summary>
  protected virtual void OnPlayerSelectionChange(CardModel c)
  {
    if (_playerSelection != null)
    {
      if (_playerSelection.CurrentSlot.IsValid)
      {
        TableCardView view = TableController.Current.GetTableView(_playerSelection.CurrentSlot);
        view.ShowSelectedMarker(false);
      }
    }

    _playerSelection = c;

    if (_playerSelection != null)
    {
      if (_playerSelection.CurrentSlot.IsValid)
      {
        TableCardView view = TableController.Current.GetTableView(_playerSelection.CurrentSlot);
        view.ShowSelectedMarker(true);
      }
    }
  }

  // Call to cancel whatever action this state is doing.
  public virtual void CancelAction() {}
}
