/*
 * Runs the duel's input and presentation as a persistent singleton, and turns game events into
 * timed steps that play one after another. Pointer, button and cancel handlers send card choices
 * to the current duel state. They also keep a single highlighted view and switch the scene's UI
 * state. Each DuelAction_ method starts a coroutine at once and passes it the last queued
 * coroutine. The new coroutine yields on that one first, so the steps run in call order. The
 * coroutines list is the shared queue: entries are appended when started and removed from the
 * front as each step ends, and IsBlocking reports whether any step is still pending.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class DuelManager : MonoBehaviour
{
  public static DuelManager Instance { get; private set; }

  /// <summary>
  /// Keeps one instance across scene loads: a later copy destroys its own GameObject and leaves
  /// Instance as it was.
  /// </summary>
  void Awake()
  {
    if (Instance != null)
    {
      Destroy(this.gameObject);
    }
    else
    {
      Instance = this;
      DontDestroyOnLoad(this.gameObject);
    }
  }

  /// <summary>
  /// The manager survives scene changes, so its queue must be reset here. Otherwise leftover
  /// entries would keep IsBlocking true and LastQueuedCoroutine would point at a stopped coroutine.
  /// </summary>
  void OnLevelWasLoaded(int level)
  {
    StopAllCoroutines();
    coroutines.Clear();
  }

  TableCardView highlighted;
  TableCardView delayedHighlight;
  TableCardView focused;

  public void StartDuel(LocationInfo location, string endScene)
  {
    // A new GameObject carries the location, end scene and chosen ally along with the scene load
    // below.
    GameObject duelObject = new GameObject("DuelInfo");
    DuelInfo info = duelObject.AddComponent<DuelInfo>();
    info.location = location;
    info.endScene = endScene;

    // An ally is set only when the campaign has allies and one is selected; a negative
    // SelectedAlly leaves info.ally unset.
    if (SessionManager.Instance != null &&
        SessionManager.Instance.CampaignState != null &&
        SessionManager.Instance.CampaignState.allies.Length > 0 &&
        SessionManager.Instance.CampaignState.SelectedAlly >= 0)
    {
      string[] allies = SessionManager.Instance.CampaignState.allies;
      int selectedAlly = SessionManager.Instance.CampaignState.SelectedAlly;
      info.ally = allies[selectedAlly];
    }

    // Trial builds go to the purchase scene first, with SceneDuel as its success level and
    // SceneStory as its fail level; other builds load the duel scene directly.
    if (GamePlatform.Instance != null && GamePlatform.Instance.IsTrial)
    {
      GameObject purchaseObject = new GameObject("PurchaseReminderInfo");
      PurchaseReminderInfo purchaseInfo = purchaseObject.AddComponent<PurchaseReminderInfo>();
      purchaseInfo.successLevel = "SceneDuel";
      purchaseInfo.failLevel = "SceneStory";
      purchaseInfo.source = PurchaseReminderInfo.ReminderType.Duel;
      Application.LoadLevel("ScenePurchase");
    }
    else
    {
      Application.LoadLevel("SceneDuel");
    }
  }

  public void SelectCard(CardModel card)
  {
    Duel.Current.CurrentStateObject.DoSelectCard(card);
  }

  /// <summary>
  /// Only one view is highlighted at a time. The old one is unhighlighted before the field is
  /// replaced, and passing null simply clears the highlight.
  /// </summary>
  public void HighlightCard(TableCardView view)
  {
    if (highlighted != null)
    {
      highlighted.Unhighlight();
    }

    highlighted = view;

    if (highlighted != null)
    {
      highlighted.Highlight();
    }
  }

  /// <summary>
  /// Only stores the view. HandleCardPointerUp later replays it through HandleMouseOver once the
  /// pointer is released.
  /// </summary>
  public void DelayedHighlightCard(TableCardView view)
  {
    delayedHighlight = view;
  }

  /// <summary>
  /// Submits the highlighted card only if it is selectable, then clears the highlight.
  /// </summary>
  public void HandleSubmit()
  {
    if (highlighted != null && highlighted.Selectable)
    {
      Duel.Current.CurrentStateObject.DoSelectCard(highlighted.Model);
      HighlightCard(null);
    }
  }

  /// <summary>
  /// Pressing saves the current highlight into delayedHighlight and clears it, so the highlight is
  /// restored on release.
  /// </summary>
  public void HandleCardPointerDown(TableCardView view)
  {
    focused = view;
    delayedHighlight = highlighted;
    HighlightCard(null);
  }

  public void HandleCardPointerUp(TableCardView view)
  {
    // A press and release only act when both happen on the same view. Releasing over a different
    // card just clears focus and restores the saved highlight.
    if (focused == view)
    {
      // Mouse button 2 is the middle button in Unity; that release inspects the card, and any
      // other release selects it.
      if (Input.GetMouseButtonUp(2))
      {
        Debug.Log("Inspecting: " + view.Model.Title);
        InspectCard(view.Model);
      }
      else
      {
        Duel.Current.CurrentStateObject.DoSelectCard(view.Model);
        HighlightCard(null);
      }
    }

    focused = null;

    if (delayedHighlight != null)
    {
      delayedHighlight.HandleMouseOver();
    }
  }

  public bool IsFocused
  {
    get { return focused != null; }
  }

  /// <summary>
  /// Moves the highlight to the view linked in the given direction. With nothing highlighted, it
  /// starts at the first selectable card, but only if that card is on the table.
  /// </summary>
  public void GetLink(CardView.LinkDirection direction)
  {
    if (highlighted != null)
    {
      TableCardView view = highlighted.GetInteractibleLinkedView(direction) as TableCardView;

      if (view != null)
      {
        view.HandleMouseOver();
      }
    }
    else
    {
      if (Duel.Current.SelectableCards.Length > 0)
      {
        CardModel card = Duel.Current.SelectableCards[0];

        if (card.CurrentSlot.IsValid)
        {
          TableCardView view = TableController.Current.GetTableView(card.CurrentSlot);
          view.HandleMouseOver();
        }
      }
    }
  }

  public void HandlePlayerHandButtonClick()
  {
    // An empty hand opens nothing. A non-empty one is listed through the scroll view, filtered by
    // IsPlayerCardValid, with SelectFromHand as the callback.
    TrackableLinkedList<CardModel> hand = Duel.Current.Factions[Faction.Player].Hand.Cards;

    if (hand.Count > 0)
    {
      ScrollController.Current.Show(
        hand.ToArray(),
        Duel.Current.IsPlayerCardValid,
        SelectFromHand);

      SceneManager.Current.SetUIState("hand");
      AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
    }
  }

  public void HandleZombieHandButtonClick()
  {
    TrackableLinkedList<CardModel> hand = Duel.Current.Factions[Faction.Enemy].Hand.Cards;

    if (hand.Count > 0)
    {
      // The enemy hand is shown without a validity filter, so it is only browsed; its callback
      // only switches the UI state back to "play".
      ScrollController.Current.Show(
        hand.ToArray(),
        null,
        SelectZombieFromHand);

      SceneManager.Current.SetUIState("hand");
      AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
    }
  }

  public void HandleTurnButtonClick()
  {
    DuelState state = Duel.Current.CurrentStateObject;
    // Marks the current state as done; the duel moves on from there.
    state.Complete = true;
    AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
  }

  public void HandleTurnOptionsButtonClick()
  {
    TurnOptionsHandler.Current.Show();
    AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
  }

  private bool ffwd = false;
  public bool FastForward
  {
    get
    {
      return ffwd;
    }
    set
    {
      ffwd = value;
      // WaitForSeconds uses scaled time, so at scale 8 a queued two-second wait lasts 0.25 real
      // seconds.
      Time.timeScale = ffwd ? 8 : 1;

      // The UI state swaps between "zombies" and "ffwd" only when the current state is the
      // opposite one; any other UI state is left alone.
      if (!value && SceneManager.Current.CurrentUIState == "ffwd")
      {
        SceneManager.Current.SetUIState("zombies");
        AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
      }

      if (value && SceneManager.Current.CurrentUIState == "zombies")
      {
        SceneManager.Current.SetUIState("ffwd");
        AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
      }
    }
  }

  /// <summary>
  /// Hides any open popup or scroll list and cancels the state's action. It also ends any pending
  /// card-removal prompt.
  /// </summary>
  public void HandleCancel()
  {
    if (Duel.Current == null)
    {
      return;
    }

    PopupController.Current.Hide();
    ScrollController.Current.Hide();

    DuelState state = Duel.Current.CurrentStateObject;
    state.CancelAction();

    WaitingForCardRemoveSelection = false;

    // An unfinished tutorial picks the UI state; otherwise the state's default is used.
    if (DuelTutorial.CurrentCast != null && !DuelTutorial.CurrentCast.IsComplete)
    {
      SceneManager.Current.SetUIState(DuelTutorial.CurrentCast.GetPreferredUIState());
    }
    else
    {
      SceneManager.Current.SetUIState(state.DefaultUIState);
    }

    AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
  }

  private void SelectFromHand(CardModel model)
  {
    SelectCard(model);

    // Targeted cards leave the UI in "pending" after selection; untargeted ones go to "play".
    if (model.IsTargeted)
    {
      SceneManager.Current.SetUIState("pending");
    }
    else
    {
      SceneManager.Current.SetUIState("play");
    }

    AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
  }

  private void SelectZombieFromHand(CardModel model)
  {
    SceneManager.Current.SetUIState("play");
  }

  public void InspectCard()
  {
    if (highlighted != null)
    {
      InspectCard(highlighted.Model);
    }
  }

  public void InspectCard(CardModel model)
  {
    if (!InspectEnabled)
    {
      return;
    }

    // Cards of class Null are not inspected.
    if (model == null || model.CardClass == CardClass.Null)
    {
      return;
    }

    // A card with no children opens the single-card popup. A card with children opens a scroll
    // list with the card first, then each child in order: a card with two children shows three
    // entries.
    if (model.Children.Count == 0)
    {
      PopupController.Current.Show(model, 0, null, StopInspectingSimple);

      SceneManager.Current.SetUIState("pending");
    }
    else
    {
      List<CardModel> children = new List<CardModel>();
      children.Add(model);

      foreach (CardModel child in model.Children)
      {
        children.Add(child);
      }

      ScrollController.Current.Show(children.ToArray(), null, StopInspecting);

      SceneManager.Current.SetUIState("pending");
    }
  }

  void StopInspectingSimple()
  {
    StopInspecting(null);
  }

  /// <summary>
  /// Both ways of closing an inspection end here and return to the current state's default UI
  /// state.
  /// </summary>
  void StopInspecting(CardModel model)
  {
    DuelState state = Duel.Current.CurrentStateObject;
    SceneManager.Current.SetUIState(state.DefaultUIState);
  }

  bool inspectEnabled = true;
  public bool InspectEnabled
  {
    get
    {
      return inspectEnabled;
    }
    set
    {
      inspectEnabled = value;

      // Turning inspection off also closes any inspection popup or list that is already open.
      if (!inspectEnabled)
      {
        PopupController.Current.Hide();
        ScrollController.Current.Hide();
      }
    }
  }

  /// <summary>
  /// Set by PromptRemoveCards and cleared by HandleCancel.
  /// </summary>
  public bool WaitingForCardRemoveSelection = false;

  /// <summary>
  /// Cancels the current action the same way HandleCancel does, then queues the scan for removable
  /// cards instead of restoring a UI state.
  /// </summary>
  public void PromptRemoveCards()
  {
    if (Duel.Current == null)
    {
      return;
    }

    PopupController.Current.Hide();
    ScrollController.Current.Hide();

    DuelState state = Duel.Current.CurrentStateObject;
    state.CancelAction();

    WaitingForCardRemoveSelection = true;

    DuelAction_CheckRemovableCards();
  }

  /// <summary>
  /// Entries are added in start order and removed from the front. This matches finish order because
  /// each coroutine waits for the one queued before it.
  /// </summary>
  protected LinkedList<Coroutine> coroutines = new LinkedList<Coroutine>();

  public delegate void DuelTimelineEvent();

  /// <summary>
  /// Every DuelAction_ wrapper follows the same pattern. It reads LastQueuedCoroutine before
  /// enqueuing, so the new step waits on its predecessor and not on itself.
  /// </summary>
  public void DuelAction_ShowPopups(string[] popups) 
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_ShowPopups(LastQueuedCoroutine, popups)));
  }

  public void DuelAction_AttachTo(CardModel source, CardModel destination)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_AttachTo(LastQueuedCoroutine, source, destination)));
  }

  public void DuelAction_Attack(Fight fight, string attacker)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_Attack(LastQueuedCoroutine, fight, attacker)));
  }

  public void DuelAction_Destroy(CardModel victim)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_Destroy(LastQueuedCoroutine, victim)));
  }

  public void DuelAction_EndDuel(DuelOutcome outcome)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_EndDuel(LastQueuedCoroutine, outcome))); 
  }

  public void DuelAction_EnemyAttackPlayer(CardModel enemy)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_EnemyAttackPlayer(LastQueuedCoroutine, enemy)));
  }

  public void DuelAction_Pause(float seconds)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_Pause(LastQueuedCoroutine, seconds)));
  }

  public void DuelAction_PlaceCard(CardModel source, CardModel destination)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_PlaceCard(LastQueuedCoroutine, source, destination)));
  }
  
  public void DuelAction_RemoveMods(CardModel card, int count)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_RemoveMods(LastQueuedCoroutine, card, count)));
  }

  public void DuelAction_RemoveAllMods(CardModel card)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_RemoveAllMods(LastQueuedCoroutine, card)));
  }

  public void DuelAction_Replace(CardModel from, CardModel to)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_Replace(LastQueuedCoroutine, from, to)));
  }

  public void DuelAction_ShowRoll(CardModel subject, int roll, bool success)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_ShowRoll(LastQueuedCoroutine, subject, roll, success)));
  }

  public void DuelAction_SortCards(CardModel[] models, CardRow row)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_SortCards(LastQueuedCoroutine, models, row)));
  }

  public void DuelAction_UseCard(CardModel model)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_UseCard(LastQueuedCoroutine, model)));
  }

  public void DuelAction_UseCardTargeted(CardModel model, CardModel target)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_UseCardTargeted(LastQueuedCoroutine, model, target)));
  }

  public void DuelAction_VoidSlot(CardModel victim)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_VoidSlot(LastQueuedCoroutine, victim)));
  }

  public void DuelAction_SelectCard(CardModel selection)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_SelectCard(LastQueuedCoroutine, selection)));
  }

  public void DuelAction_TriggerAction(Action action)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_TriggerAction(LastQueuedCoroutine, action)));
  }

  public void DuelAction_CheckDuelConditions()
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_CheckDuelConditions(LastQueuedCoroutine)));
  }

  public void DuelAction_CheckSelectableCards(float delay = 0)
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_CheckSelectableCards(LastQueuedCoroutine, delay)));
  }

  public void DuelAction_CheckRemovableCards()
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_CheckRemovableCards(LastQueuedCoroutine)));
  }

  public void DuelAction_ShowRescueAd()
  {
    EnqueueCoroutine(
      StartCoroutine(
        DuelActionCoroutine_ShowRescueAd(LastQueuedCoroutine)));
  }

  /// <summary>
  /// StartCoroutine runs the iterator up to its first yield before this is called. Each coroutine
  /// must therefore yield at least once before CompleteCoroutine. Otherwise it would remove another
  /// entry, or throw on an empty list.
  /// </summary>
  protected void EnqueueCoroutine(Coroutine coroutine)
  {
    coroutines.AddLast(coroutine);
  }

  /// <summary>
  /// Returns null when the queue is empty, so the next action starts without waiting.
  /// </summary>
  protected Coroutine LastQueuedCoroutine
  {
    get
    {
      if (coroutines.Count == 0)
      {
        return null;
      }
      else
      {
        return coroutines.Last.Value;
      }
    }
  }

  /// <summary>
  /// Removes the front entry, which is the running step, because every earlier step has already
  /// finished.
  /// </summary>
  protected void CompleteCoroutine()
  {
    coroutines.RemoveFirst();
  }

  /// <summary>
  /// True from the moment an action is queued until its coroutine completes, including time spent
  /// waiting on earlier steps.
  /// </summary>
  public bool IsBlocking
  {
    get
    {
      return coroutines.Count > 0;
    }
  }

  #region Coroutines

  IEnumerator DuelActionCoroutine_ShowPopups(Coroutine blocking, string[] popups)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    if (Popups.Current != null)
    {
      // A null or empty array hides the popup object instead of showing anything.
      if (popups == null || popups.Length == 0)
      {
        Popups.Current.gameObject.SetActive(false);
      }
      else
      {
        Popups.Current.Show(popups);

        while (Popups.Current.Blocking)
        {
          yield return null;
        }
      }
    }

    // This frame also covers the paths that otherwise never yield, such as a missing Popups object
    // with no predecessor.
    yield return null;
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_AttachTo(Coroutine blocking, CardModel source, CardModel destination)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    yield return new WaitForSeconds(1);

    // An attached card that is on the table gives up its slot to the first Null card in the
    // neutral graveyard. It is then removed from the active cards. With no Null card left, it
    // stays where it is.
    if (source.CurrentSlot.IsValid)
    {
      CardModel empty = null;

      foreach (CardModel card in Duel.Current.Factions[Faction.Neutral].Graveyard.Cards)
      {
        if (card.InternalClassName == "Null")
        {
          empty = card;
          break;
        }
      }

      if (empty != null)
      {
        Duel.Current.Factions[Faction.Neutral].Graveyard.Cards.Remove(empty);
        Duel.Current.ActiveCards.AddLast(empty);
        empty.CurrentSlot = source.CurrentSlot;

        source.CurrentSlot = CardSlot.invalid;
        Duel.Current.ActiveCards.Remove(source);
        source.IsCurrentlyDeployed = false;
      }
    }

    // The card is placed on its destination whether or not it was on the table.
    source.OnPlace(destination);

    yield return new WaitForSeconds(1);
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_Attack(Coroutine blocking, Fight fight, string attacker)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    // In fast forward the fight resolves at once. The one-second wait then runs at scale 8, about
    // 0.125 real seconds.
    if (FastForward)
    {
      fight.Resolve();
      yield return new WaitForSeconds(1);
    }
    else
    {
      FightOverlay overlay = FightOverlay.Current;

      if (overlay != null)
      {
        overlay.StartFight(fight);

        while (overlay.Blocking)
        {
          yield return null;
        }
      }
    }

    // The condition check is queued before this step completes, so it runs after the fight and
    // after anything already queued.
    DuelAction_CheckDuelConditions();
    CompleteCoroutine();
  }

  /// <summary>
  /// A victim that is off the table is skipped after one frame, without the two one-second waits;
  /// the frame lets the action be queued before it completes.
  /// </summary>
  IEnumerator DuelActionCoroutine_Destroy(Coroutine blocking, CardModel victim)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    if (victim.CurrentSlot.IsValid)
    {
      yield return new WaitForSeconds(1);

      CardModel empty = null;

      foreach (CardModel card in Duel.Current.Factions[Faction.Neutral].Graveyard.Cards)
      {
        if (card.InternalClassName == "Null")
        {
          empty = card;
          break;
        }
      }

      // The first Null card in the neutral graveyard is taken from it and placed onto the victim.
      if (empty != null)
      {
        Duel.Current.Factions[Faction.Neutral].Graveyard.Cards.Remove(empty);
        empty.OnPlace(victim);
      }

      yield return new WaitForSeconds(1);
    }
    else
    {
      yield return null;
    }

    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_EndDuel(Coroutine blocking, DuelOutcome outcome)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    yield return new WaitForSeconds(1);

    // The outcome is only set after a one-second pause.
    Duel.Current.Outcome = outcome;
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_EnemyAttackPlayer(Coroutine blocking, CardModel enemy)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    yield return new WaitForSeconds(0.5f);

    // The enemy's turn-start behaviour runs between two half-second pauses, and the duel
    // conditions are then checked.
    enemy.OnTurnStart();

    yield return new WaitForSeconds(0.5f);

    DuelAction_CheckDuelConditions();
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_Pause(Coroutine blocking, float seconds)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    // Scaled time, so the pause shrinks by eight times in fast forward.
    yield return new WaitForSeconds(seconds);
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_PlaceCard(Coroutine blocking, CardModel source, CardModel destination)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    // The card is placed only if the destination is on the table, but the two-second wait happens
    // either way.
    if (destination.CurrentSlot.IsValid)
    {
      source.OnPlace(destination);
    }

    yield return new WaitForSeconds(2);
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_RemoveMods(Coroutine blocking, CardModel card, int count)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    try
    {
      // Mods are undone newest first, up to count times. The loop stops early when no children are
      // left: count 3 with two children undoes both and then breaks.
      for (int i = 0; i < count; i++)
      {
        LinkedListNode<CardModel> mod = card.Children.Last;

        if (mod == null)
        {
          break;
        }

        mod.Value.UndoMod(card);
        card.OnUnmodded(mod);
      }
    }
    catch { }

    yield return new WaitForSeconds(2);
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_RemoveAllMods(Coroutine blocking, CardModel card)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    try
    {
      // Clears all children in one call, then waits two seconds like RemoveMods.
      card.ClearChildren();
    }
    catch { }

    yield return new WaitForSeconds(2);
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_Replace(Coroutine blocking, CardModel from, CardModel to)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    CardModel empty = null;

    foreach (CardModel card in Duel.Current.Factions[Faction.Neutral].Graveyard.Cards)
    {
      if (card.InternalClassName == "Null")
      {
        empty = card;
        break;
      }
    }

    if (empty != null)
    {
      // The target's slot is saved before any slot changes. With from at slot A and to at slot B,
      // the result is a Null card at A, from at B, and to off the table.
      CardSlot slotTo = to.CurrentSlot;

      Duel.Current.Factions[Faction.Neutral].Graveyard.Cards.Remove(empty);
      empty.CurrentSlot = from.CurrentSlot;
      // The Null card takes from's old slot with its selected marker hidden, and it is counted as
      // deployed and active.
      TableController.Current.GetTableView(empty.CurrentSlot).ShowSelectedMarker(false);
      empty.IsCurrentlyDeployed = true;
      Duel.Current.ActiveCards.AddLast(empty);

      from.CurrentSlot = slotTo;
      to.CurrentSlot = CardSlot.invalid;

      // The target dies only after it has been taken off the table.
      to.OnDie();
    }

    yield return new WaitForSeconds(2);

    CompleteCoroutine();
  }

  /// <summary>
  /// Passed to the popup as a callback; it calls the dice roller's Skip.
  /// </summary>
  void OnRolled()
  {
    DiceRoller.Current.Skip();
  }

  /// <summary>
  /// Passed to the popup as a callback; it calls the dice roller's SkipInstant.
  /// </summary>
  void OnRollComplete()
  {
    DiceRoller.Current.SkipInstant();
  }

  IEnumerator DuelActionCoroutine_ShowRoll(Coroutine blocking, CardModel subject, int roll, bool success)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    float duration = 3;
    bool showRoll = true;

    // The subject must be a CardModel_Enemy. A roll cost of 1 gives a 1.5-second popup with no
    // dice; any other cost gives three seconds with the dice.
    if (((CardModel_Enemy)subject).RollCost == 1)
    {
      duration = 1.5f;
      showRoll = false;
    }

    PopupController.Current.Show(subject, duration, OnRolled, OnRollComplete);

    if (showRoll)
    {
      // The dice show the roll, the duel's enemy roll modifier and whether the roll succeeded.
      DiceRoller.Current.ShowRoll(roll, Duel.Current.EnemyRollModifier, success);
    }

    while (PopupController.Current.Blocking)
    {
      yield return null;
    }

    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_SortCards(Coroutine blocking, CardModel[] models, CardRow row)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    int i = 0;

    // Slots are numbered from zero in array order within the given row, so three models get
    // indices 0, 1 and 2.
    foreach (CardModel model in models)
    {
      model.CurrentSlot = new CardSlot(row, i);
      i++;
    }

    yield return null;

    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_UseCard(Coroutine blocking, CardModel model)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    // The card's use happens between two one-second pauses; UseCardTargeted does the same with
    // Target.
    yield return new WaitForSeconds(1);

    model.OnUse();

    yield return new WaitForSeconds(1);

    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_UseCardTargeted(Coroutine blocking, CardModel model, CardModel target)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    yield return new WaitForSeconds(1);

    model.Target(target);

    yield return new WaitForSeconds(1);

    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_VoidSlot(Coroutine blocking, CardModel victim)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    if (victim.CurrentSlot.IsValid)
    {
      // The slot is saved before placing, so the slot that gets voided is the victim's original
      // one.
      CardSlot slot = victim.CurrentSlot;
      CardModel empty = null;

      foreach (CardModel card in Duel.Current.Factions[Faction.Neutral].Graveyard.Cards)
      {
        if (card.InternalClassName == "Null")
        {
          empty = card;
          break;
        }
      }

      if (empty != null)
      {
        Duel.Current.Factions[Faction.Neutral].Graveyard.Cards.Remove(empty);
        // The Null card covers the victim and is then taken back out of the active cards, so the
        // voided slot holds no active card.
        empty.OnPlace(victim);

        Duel.Current.ActiveCards.Remove(empty);
        TableController.Current.VoidSlot(slot);
      }
    }

    yield return new WaitForSeconds(1);

    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_SelectCard(Coroutine blocking, CardModel selection)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    // Assigning through PlayerSelection moves the selected marker from the old card to the new
    // one.
    Duel.Current.CurrentStateObject.PlayerSelection = selection;
    
    // A null selection also clears the table's selection.
    if (selection == null)
    {
      TableController.Current.ClearSelection();
    }

    yield return null;
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_TriggerAction(Coroutine blocking, Action action)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    // The action runs one frame after its predecessors finish; a null action just completes.
    yield return null;

    if (action != null)
    {
      action();
    }

    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_CheckDuelConditions(Coroutine blocking)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    yield return null;

    DuelOutcome outcome = Duel.Current.CheckConditions();

    // Only a decided outcome queues EndDuel, which runs after this check and after anything queued
    // since.
    if (outcome != DuelOutcome.None)
    {
      DuelAction_EndDuel(outcome);
    }

    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_CheckSelectableCards(Coroutine blocking, float delay)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    if (delay > 0)
      yield return new WaitForSeconds(delay);

    List<CardModel> valid = new List<CardModel>();

    // Only player-faction active cards that pass IsPlayerCardValid are kept, in ActiveCards order;
    // GetLink starts from the first of them.
    foreach (CardModel model in Duel.Current.ActiveCards)
    {
      if (model.Faction == Faction.Player && Duel.Current.IsPlayerCardValid(model))
      {
        valid.Add(model);
      }
    }

    Duel.Current.SelectableCards = valid.ToArray();
    yield return null;
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_CheckRemovableCards(Coroutine blocking)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    List<CardModel> valid = new List<CardModel>();

    // Every player card except Survivor can be removed, as can neutral Barricade cards. The result
    // replaces SelectableCards.
    foreach (CardModel model in Duel.Current.ActiveCards)
    {
      if (model.Faction == Faction.Player)
      {
        if (model.InternalClassName != "Survivor")
        {
          valid.Add(model);
        }
      }
      else if (model.Faction == Faction.Neutral && model.InternalClassName == "Barricade")
      {
        valid.Add(model);
      }
    }

    Duel.Current.SelectableCards = valid.ToArray();
    SceneManager.Current.SetUIState("pending");
    yield return null;
    CompleteCoroutine();
  }

  IEnumerator DuelActionCoroutine_ShowRescueAd(Coroutine blocking)
  {
    if (blocking != null)
    {
      yield return blocking;
    }

    // Waits for the ad status to leave Waiting, giving up after about three seconds.
    // Time.deltaTime is scaled, so in fast forward that is about 0.375 real seconds.
    float timer = 0;
    while (GamePlatform.Instance.IsRewardedVideoAdReady == AdStatus.Waiting)
    {
      yield return null;
      timer += Time.deltaTime;

      if (timer > 3)
      {
        CompleteCoroutine();
        yield break;
      }
    }

    if (GamePlatform.Instance.IsRewardedVideoAdReady == AdStatus.Unavailable)
    {
      // A frame first, so an action started with nothing ahead of it is queued before it completes.
      yield return null;
      CompleteCoroutine();
      yield break;
    }

    if (AdSpace.instance != null)
    {
      AdSpace.instance.HideBanner();
    }

    // The 1.05-second waits let each one-second music fade finish before the next step.
    AudioManager.Instance.FadeOutMusic(1);

    yield return new WaitForSeconds(1.05f);

    if (AdPromptRescue.current != null)
    {
      AdPromptRescue.current.Show();

      // Waits for as long as the rescue prompt reports that it is blocking.
      while (AdPromptRescue.current.blocking)
        yield return null;
    }

    AudioManager.Instance.FadeInMusic(1);

    yield return new WaitForSeconds(1.05f);

    // The banner comes back only if the ad space reports that it is visible.
    if (AdSpace.instance != null && AdSpace.instance.Visible)
    {
      AdSpace.instance.ShowBanner();
    }

    // The duel conditions are checked again after the prompt, since its result may have changed
    // the duel.
    DuelAction_CheckDuelConditions();
    CompleteCoroutine();
  }

  #endregion
}
