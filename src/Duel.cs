/*
 * Builds and runs a card duel as a scene-wide singleton. LoadAssets is a coroutine that fills the
 * table with empty slots, barricades, and the player, ally and enemy heroes and decks from
 * Resources, showing progress on the loading screen and yielding frames between steps;
 * DeferredStart then enters the "EnemyDraw" state. Each update advances the current DuelState,
 * looked up by name in States, and moves to its Next state once it reports Complete. Changes to
 * health, AP and max health ask DuelManager to recheck the duel, CheckConditions computes win or
 * loss, and HandleOutcomeChange turns a set Outcome into a scene load or a one-time rescue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Duel script with only utility functions
/// </summary>
public class Duel : ShelterBehaviour
{
    /// <summary>
    /// Fader shown by ShowDiscardCaption and hidden by HideDiscardCaption through its Visible
    /// property.
    /// </summary>
    [SerializeField]
    private Fader m_discardCaption;

    #region Fields
    /// <summary>
    /// Position in tickers; GetTicker increments it before reading, so the first call returns the
    /// entry at index 1.
    /// </summary>
    private int tickerIndex;
    /// <summary>
    /// Spinner frames appended to each loading message; LoadAssets sets this to null when it
    /// finishes, after which GetTicker can no longer be called.
    /// </summary>
    private string[] tickers = new string[] { "|", "/", "-", "\\" };
    #endregion

    #region Singleton
    public static Duel Current { get; private set; }
    /// <summary>
    /// Keeps the first instance; a later duplicate destroys its own GameObject so Current stays on
    /// the original.
    /// </summary>
    protected void Awake()
    {
        if (Current != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Current = this;
        }
    }
    private void OnDestroy()
    {
        // Clears Current only when this is the registered instance, so destroying a rejected
        // duplicate does not unset the live one.
        if (Current == this)
        {
            Current = null;
        }
    }
    #endregion

    #region initialisation
    /// <summary>
    /// Clears any selection highlight, then enters the "EnemyDraw" state; a state with that name
    /// must have been added through AddState, otherwise CurrentStateObject is null and OnTakeFocus
    /// throws.
    /// </summary>
    protected override void DeferredStart()
    {
        SelectableCards = null;
        CurrentState = "EnemyDraw";
        CurrentStateObject.OnTakeFocus();
    }

    // Load relevent duel and card data from resources
    protected override IEnumerator LoadAssets()
    {
        LoadingScreen loadingScreen = LoadingScreen.Current;
        // Properties and states are set up before any card exists, and Factions must be created
        // before the graveyard, hero and deck rows below are filled.
        InitialiseProperties();
        InitialiseStates();
        Factions = new FactionCollection();

        loadingScreen.ShowProgress("Empty Slots" + '\n' + GetTicker());
        ResourceRequest request = Resources.LoadAsync<Card>(emptyCard);
        // Polls the asynchronous load once per frame so the loading screen keeps animating while
        // it runs.
        while (!request.isDone)
            yield return null;
        Card emptyIntermediate = request.asset as Card;

        // Five columns, one empty placeholder per column on each of the enemy and player deploy
        // rows, so all ten deploy slots start with a card.
        for (int i = 0; i < 5; i++)
        {
            loadingScreen.ShowProgress("Empty Slots" + '\n' + GetTicker());
            CardModel empty1 = CardFactory.Instance.CreateCardInstance(emptyIntermediate);
            CardModel empty2 = CardFactory.Instance.CreateCardInstance(emptyIntermediate);
            empty1.CurrentSlot = new CardSlot(CardRow.EnemyDeploy, i);
            empty2.CurrentSlot = new CardSlot(CardRow.PlayerDeploy, i);
            _activeCards.AddLast(empty1);
            _activeCards.AddLast(empty2);
        }

        // Ten more empties are created inactive and kept in the neutral graveyard as spares.
        for (int i = 0; i < 10; i++)
        {
            loadingScreen.ShowProgress("Empty Slots" + '\n' + GetTicker());
            CardModel empty = CardFactory.Instance.CreateCardInstance(emptyIntermediate);
            empty.gameObject.SetActive(false);
            Factions[Faction.Neutral].Graveyard.AddTop(empty);
        }

        int column = 0;
        // An empty barricadePack on the location falls back to the default barricadePack field.
        string barricadesPath = (DuelInfo.Current.location.barricadePack == string.Empty) ? barricadePack : DuelInfo.Current.location.barricadePack;
        loadingScreen.ShowProgress("Barricades" + '\n' + GetTicker());
        request = Resources.LoadAsync<CardPack>(barricadesPath);
        while (!request.isDone)
            yield return null;

        CardPack pack = request.asset as CardPack;
        // Barricades fill consecutive columns from 0 in pack order; a pack of three cards occupies
        // columns 0, 1 and 2.
        foreach (Card intermediate in pack.cards)
        {
            loadingScreen.ShowProgress("Barricades" + '\n' + GetTicker());
            CardModel barricade = CardFactory.Instance.CreateCardInstance(intermediate);
            barricade.CurrentSlot = new CardSlot(CardRow.Barricades, column);
            _activeCards.AddLast(barricade);
            column++;
            yield return null;
        }

        // A location with its own player pack supplies both hero and deck; otherwise the main
        // character card is used with the campaign's currently selected custom deck.
        if (DuelInfo.Current.location.playerPack != string.Empty)
        {
            loadingScreen.ShowProgress("Survivor Cards" + '\n' + GetTicker());
            request = Resources.LoadAsync<CardPack>(DuelInfo.Current.location.playerPack);
            while (!request.isDone)
                yield return null;
            pack = request.asset as CardPack;

            // add hero (1 only)
            if (pack.hero != null)
            {
                loadingScreen.ShowProgress("Survivor Cards" + '\n' + GetTicker());
                CardModel hero = CardFactory.Instance.CreateCardInstance(pack.hero);
                hero.CurrentSlot = new CardSlot(CardRow.PlayerSurvivors, 0);
                Factions[Faction.Player].Heroes.AddTop(hero);
                ActiveCards.AddLast(hero);
                yield return null;
            }

            // add deck
            if (pack.cards != null && pack.cards.Count > 0)
            {
                loadingScreen.ShowProgress("Survivor Cards" + '\n' + GetTicker());
                Factions[Faction.Player].DuelDeck.AddIntermediates(pack.cards);
                yield return null;
            }

            // disable alternate hero slot
            TableController.Current.GetTableView(CardRow.PlayerSurvivors, 1).gameObject.SetActive(false);
        }
        else
        {
            loadingScreen.ShowProgress("Survivor Cards" + '\n' + GetTicker());
            // add hero (1 only)
            CardModel hero = CardFactory.Instance.CreateCardInstance(heroCard);
            hero.CurrentSlot = new CardSlot(CardRow.PlayerSurvivors, 0);
            Factions[Faction.Player].Heroes.AddTop(hero);
            ActiveCards.AddLast(hero);
            yield return null;

            // add deck
            CardList deck = SessionManager.Instance.CampaignState.customDecks[SessionManager.Instance.CampaignState.CurrentDeckIndex];
            if (deck != null)
            {
                foreach (CardListElement e in deck.cards)
                {
                    loadingScreen.ShowProgress("Survivor Cards" + '\n' + GetTicker());
                    // Each deck entry is loaded synchronously and instantiated e.number times; the
                    // copies enter the draw deck inactive, so an entry with number 0 adds nothing.
                    Card intermediate = Resources.Load<Card>(e.card);
                    for (int i = 0; i < e.number; i++)
                    {
                        CardModel card = CardFactory.Instance.CreateCardInstance(intermediate);
                        Factions[Faction.Player].DuelDeck.AddTop(card);
                        card.gameObject.SetActive(false);
                    }
                    yield return null;
                }
            }
        }

        // Without an ally pack the second survivor slot is hidden; with one, the ally's hero takes
        // survivor slot 1 and its cards join the player's draw deck.
        if (DuelInfo.Current.ally == null || DuelInfo.Current.ally == string.Empty)
            TableController.Current.GetTableView(CardRow.PlayerSurvivors, 1).gameObject.SetActive(false);
        else
        {
            loadingScreen.ShowProgress("Ally Cards" + '\n' + GetTicker());
            request = Resources.LoadAsync<CardPack>(DuelInfo.Current.ally);
            while (!request.isDone)
                yield return null;
            pack = request.asset as CardPack;

            // add hero (1 only)
            if (pack.hero != null)
            {
                loadingScreen.ShowProgress("Ally Cards" + '\n' + GetTicker());
                CardModel hero = CardFactory.Instance.CreateCardInstance(pack.hero);
                hero.CurrentSlot = new CardSlot(CardRow.PlayerSurvivors, 1);
                Factions[Faction.Player].Heroes.AddTop(hero);
                ActiveCards.AddLast(hero);
                yield return null;
            }

            // add deck
            if (pack.cards != null && pack.cards.Count > 0)
            {
                loadingScreen.ShowProgress("Ally Cards" + '\n' + GetTicker());
                Factions[Faction.Player].DuelDeck.AddIntermediates(pack.cards);
                yield return null;
            }
        }

        int count = 0;
        // Each enemy pack puts its hero in the next swarm column, so the first pack's hero lands
        // in column 0 and the second's in column 1; count tracks the packs processed and decides
        // afterwards whether the second swarm slot is hidden.
        foreach (string path in DuelInfo.Current.location.enemyPacks)
        {
            loadingScreen.ShowProgress("Zombie Cards" + '\n' + GetTicker());
            request = Resources.LoadAsync<CardPack>(path);
            while (!request.isDone)
                yield return null;
            pack = request.asset as CardPack;

            // add hero (1 only)
            if (pack.hero != null)
            {
                loadingScreen.ShowProgress("Zombie Cards" + '\n' + GetTicker());
                CardModel hero = CardFactory.Instance.CreateCardInstance(pack.hero);
                hero.CurrentSlot = new CardSlot(CardRow.EnemySwarms, count);
                Factions[Faction.Enemy].Heroes.AddTop(hero);
                ActiveCards.AddLast(hero);
                yield return null;
            }

            // add deck
            if (pack.cards != null && pack.cards.Count > 0)
            {
                loadingScreen.ShowProgress("Zombie Cards" + '\n' + GetTicker());
                Factions[Faction.Enemy].DuelDeck.AddIntermediates(pack.cards);
                yield return null;
            }

            count++;
        }

        // disable alternate hero slot
        if (count == 1)
            TableController.Current.GetTableView(CardRow.EnemySwarms, 1).gameObject.SetActive(false);

        // Waits for every card model's image texture to finish loading before the loading step
        // ends.
        foreach (CardModel model in CardFactory.Instance.CardModels)
        {
            loadingScreen.ShowProgress("Card Textures" + '\n' + GetTicker());
            request = Resources.LoadAsync<Texture2D>(model.CardImage);
            while (!request.isDone)
                yield return null;
        }

        loadingScreen.ShowProgress(null);
        tickers = null;
    }

    /// <summary>
    /// Returns the next spinner frame, wrapping round: from index 3 the increment gives 4, which is
    /// reduced by 4 back to 0.
    /// </summary>
    private string GetTicker()
    {
        if (++tickerIndex >= tickers.Length)
            tickerIndex -= tickers.Length;

        return tickers[tickerIndex];
    }
    /// <summary>
    /// Restarts the spinner so the next GetTicker returns the entry at index 1.
    /// </summary>
    private void ResetTicker()
    {
        tickerIndex = 0;
    }
    #endregion

    #region Asset strings
    // Card templates
    [UnityAsset(typeof(Card), "asset")]
    public string emptyCard = "Cards/GameCards/Card_M_NullCard";
    [UnityAsset(typeof(Card), "asset")]
    public string heroCard = "Cards/GameCards/PlayerCards/Card_PS_MainCharacter";
    [UnityAsset(typeof(Card), "asset")]
    public string barricadePack = "Cards/Packs/Barricades/PCK_BarricadesStandard";
    #endregion

    #region Duel stuff
    /// <summary>
    /// Function for checking whether the card in the players hand is valid in this duel
    /// </summary>
    /// <param name="card">The player card being checked</param>
    /// <returns>Returns true if the card can be played</returns>
    public virtual bool IsPlayerCardValid(CardModel card)
    {
        // The base duel accepts every card; a subclass can override this to restrict play.
        return true;
    }

    /// <summary>
    /// Function for getting the result of a dice roll in this duel
    /// </summary>
    /// <returns>Returns the dice roll as an int</returns>
    public virtual int GetDiceRoll()
    {
        // Being virtual, a subclass can replace this roll; the base range is uniform over 1 to 6.
        return Random.Range(1, 7); // returns 1 to 6
    }

    public bool ShowTutorial
    {
        // True whenever the location has a popUps collection, even an empty one.
        get { return DuelInfo.Current.location.popUps != null; }
    }
    public void ShowDiscardCaption()
    {
        DuelTutorial tutorial = DuelTutorial.CurrentCast;
        // The caption is held back only while a tutorial is running that disallows discarding.
        if (tutorial == null || tutorial.AllowDiscard)
            m_discardCaption.Visible = true;
    }
    public void HideDiscardCaption()
    {
        m_discardCaption.Visible = false;
    }
    #endregion

    #region Active cards
    /// <summary>
    /// Holds one FactionCards per Faction value below COUNT, indexed by casting the enum, so
    /// Faction.COUNT itself has no entry.
    /// </summary>
    public class FactionCollection
    {
        public FactionCollection()
        {
            _factions = new FactionCards[(int)Faction.COUNT];
            for (int i = 0; i < _factions.Length; i++)
                _factions[i] = new FactionCards();
        }
        private FactionCards[] _factions;
        public FactionCards this[Faction faction]
        {
            get { return _factions[(int)faction]; }
        }



        public class FactionCards
        {
            /// <summary>
            /// Each faction gets four separate decks, all created empty: draw pile, hand, heroes
            /// and graveyard.
            /// </summary>
            public FactionCards()
            {
                DuelDeck = new CardDeck();
                Hand = new CardDeck();
                Heroes = new CardDeck();
                Graveyard = new CardDeck();
            }
            public CardDeck DuelDeck { get; private set; }
            public CardDeck Hand { get; private set; }
            public CardDeck Heroes { get; private set; }
            public CardDeck Graveyard { get; private set; }
        }
    }

    /// <summary>
    /// Container of faction control structures
    /// </summary>
    public FactionCollection Factions { get; private set; }
    /// <summary>
    /// List of cards in table
    /// </summary>
    public LinkedList<CardModel> ActiveCards
    {
        get { return _activeCards; }
    }
    /// <summary>
    /// List of available cards to select
    /// </summary>
    public CardModel[] SelectableCards
    {
        get { return _selectableCards; }
        // Clears the Selectable flag on the table views of the old selection, then sets it on the
        // new one; cards without a valid slot are skipped both times, and assigning null just
        // clears the highlight.
        set
        {
            if (_selectableCards != null)
                foreach (CardModel card in _selectableCards)
                    if (card.CurrentSlot.IsValid)
                        TableController.Current.GetTableView(card.CurrentSlot).Selectable = false;

            _selectableCards = value;

            if (_selectableCards != null)
                foreach (CardModel card in _selectableCards)
                    if (card.CurrentSlot.IsValid)
                        TableController.Current.GetTableView(card.CurrentSlot).Selectable = true;
        }
    }
    /// <summary>
    /// Every card on the table for both sides, including empty placeholders, barricades and heroes;
    /// CheckConditions scans it by Faction.
    /// </summary>
    private LinkedList<CardModel> _activeCards = new LinkedList<CardModel>();
    private CardModel[] _selectableCards = null;
    #endregion

    #region Turnstart and End
    public LinkedList<CardModel> PlayerStartQueue
    {
        get { return _playerStartQueue; }
    }
    public LinkedList<CardModel> EnemyStartQueue
    {
        get { return _enemyStartQueue; }
    }
    public LinkedList<CardModel> PlayerEndQueue
    {
        get { return _playerEndQueue; }
    }
    public LinkedList<CardModel> EnemyEndQueue
    {
        get { return _enemyEndQueue; }
    }

    private LinkedList<CardModel> _playerStartQueue = new LinkedList<CardModel>();
    private LinkedList<CardModel> _enemyStartQueue = new LinkedList<CardModel>();
    private LinkedList<CardModel> _playerEndQueue = new LinkedList<CardModel>();
    private LinkedList<CardModel> _enemyEndQueue = new LinkedList<CardModel>();
    #endregion

    #region Deck Code
    /// <summary>
    /// Moves up to numCards from the top of the faction's draw deck. An empty deck, a zero request
    /// or a null result from GetTop gives 0 with drawn set to null. Only drawn cards whose Faction
    /// matches go into the hand, yet the return counts every drawn card, so drawing three where one
    /// belongs to another faction returns 3 with two added to the hand.
    /// </summary>
    public int DrawCardsToHand(int numCards, out CardModel[] drawn, Faction faction)
    {
        // can't draw from null or empty deck
        if (Factions[faction].DuelDeck.Count == 0 || numCards == 0)
        {
            drawn = null;
            return 0;
        }

        List<CardModel> factionCards = new List<CardModel>();

        // get the top N cards
        drawn = Factions[faction].DuelDeck.GetTop(numCards);

        if (drawn == null)
            return 0;

        foreach (CardModel card in drawn)
        {
            if (card.Faction == faction)
            {
                Factions[faction].Hand.AddTop(card);
                factionCards.Add(card);
            }
        }

        return drawn.Length;
    }
    public void RemoveCardsFromHand(CardModel c,Faction faction)
    {
       
        Factions[faction].Hand.Cards.Remove(c);
    }
    #endregion

    #region States
    public string CurrentState
    {
        get { return _currentState; }
        private set
        {
            _currentState = value;
        }
    }
    public DuelState CurrentStateObject
    {
        get 
        {
            DuelState state = null;
            // TryGetValue leaves state null for an unknown or unset name, so this returns null
            // instead of throwing.
            _states.TryGetValue(_currentState, out state);
            return state; 
        }
    }
    public Dictionary<string, DuelState> States
    {
        get { return _states; }
    }
    private string _currentState;
    private Dictionary<string, DuelState> _states = new Dictionary<string, DuelState>();
    /// <summary>
    /// The base registers nothing; a subclass adds its states here through AddState.
    /// </summary>
    protected virtual void InitialiseStates()
    {
        // Inherited func
    }
    protected void AddState(DuelState state)
    {
        // States are keyed by Name; adding a second state with the same name throws from
        // Dictionary.Add.
        States.Add(state.Name, state);
    }
    #endregion

    #region Player and enemy props
    /// <summary>
    /// Value of player health
    /// </summary>
    public GameProperty<int> PlayerHealth { get; protected set; }
    /// <summary>
    /// Value of player action points
    /// </summary>
    public GameProperty<int> PlayerAP { get; protected set; }
    /// <summary>
    /// PlayerHealth and PlayerAP must be assigned before this runs, since both are subscribed here
    /// so that any change triggers a win or loss check.
    /// </summary>
    protected virtual void InitialiseProperties()
    {
        PlayerHealth.OnPropertyChange += CriticalPropertyChange;
        PlayerAP.OnPropertyChange += CriticalPropertyChange;
    }
    /// <summary>
    /// from and to are ignored; every change simply requests a full condition check.
    /// </summary>
    private void CriticalPropertyChange(int from, int to)
    {
        DuelManager.Instance.DuelAction_CheckDuelConditions();
    }
    public int PlayerMaxHealth
    {
        get
        {
            return _playerMaxHealth;
        }
        set
        {
            // Changing the cap also triggers a condition check, as health and AP changes do.
            _playerMaxHealth = value;
            DuelManager.Instance.DuelAction_CheckDuelConditions();
        }
    }

    /// <summary>
    /// Number of extra AP the player receives per turn
    /// </summary>
    public int PlayerAPModifier
    {
        get { return _playerAPModifier; }
        set { _playerAPModifier = value; }
    }
    /// <summary>
    /// Number of extra cards the player draws per turn
    /// </summary>
    public int PlayerDrawModifier
    {
        get { return _playerDrawModifier; }
        set { _playerDrawModifier = value; }
    }

    /// <summary>
    /// Modifies enemy dice roll values
    /// </summary>
    public int EnemyRollModifier
    {
        get { return _enemyRollModifier; }
        set { _enemyRollModifier = value; }
    }
    /// <summary>
    /// Number of cards enemy draws per turn
    /// </summary>
    public int EnemyDrawModifier
    {
        get { return _enemyDrawModifier; }
        set { _enemyDrawModifier = value; }
    }
    #endregion

    #region Misc
    /// <summary>
    /// Number of complete turns (by the player)
    /// </summary>
    public int TurnCount
    {
        get { return _turnCount; }
        set { _turnCount = value; }
    }
    /// <summary>
    /// Preparation for rescue
    /// </summary>
    private bool m_RescuePrepped = false;
    /// <summary>
    /// Whether the rescue was already shown in this duel
    /// </summary>
    private bool m_RescueShown = false;
    private bool m_RewardPrepped;
    /// <summary>
    /// Cap of 50 until a caller sets PlayerMaxHealth.
    /// </summary>
    private int _playerMaxHealth = 50;
    private int _playerAPModifier;
    private int _playerDrawModifier;
    private int _enemyRollModifier;
    private int _enemyDrawModifier;
    private int _turnCount;
    /// <summary>
    /// Indicates the Duel is over with a known result
    /// </summary>
    public DuelOutcome Outcome { get; set; }
    /// <summary>
    /// Sends cancel action to the current state
    /// </summary>
    public void CancelAction()
    {
        CurrentStateObject.CancelAction();
    }
    #endregion

    #region Helpers
    // Called when something changes that might alter the conditions for winning/losing
    public DuelOutcome CheckConditions()
    {
        // zombies win check runs first
        // it is possible to lose a duel while having completed the loot win condition
        // the duel is considered a loss in this case (as it is considered a fringe case)
        if (PlayerHealth.Value <= 0)
            return DuelOutcome.Lose;

        // enemy checks
        int enemyHandLoot = 0;
        // Important enemy cards are counted across hand, draw deck and table; none left means the
        // player has won.
        foreach (CardModel card in Factions[Faction.Enemy].Hand.Cards)
            if (card != null && card.IsImportant)
                enemyHandLoot++;

        foreach (CardModel card in Factions[Faction.Enemy].DuelDeck.Cards)
            if (card != null && card.IsImportant)
                enemyHandLoot++;

        // Table cards need the Faction filter because ActiveCards holds both sides, while the hand
        // and deck belong to one faction.
        foreach (CardModel card in ActiveCards)
            if (card.Faction == Faction.Enemy && card.IsImportant)
                enemyHandLoot++;

        if (enemyHandLoot == 0)
            return DuelOutcome.Win;

        // player checks
        int playerHandLoot = 0;
        // The player count runs only after the enemy count, so when both sides run out of
        // important cards the result is Win; health 10 with enemy 0 and player 0 gives Win, while
        // health 0 gives Lose whatever the counts.
        foreach (CardModel card in Factions[Faction.Player].Hand.Cards)
            if (card != null && card.IsImportant)
                playerHandLoot++;

        foreach (CardModel card in Factions[Faction.Player].DuelDeck.Cards)
            if (card != null && card.IsImportant)
                playerHandLoot++;
        
        foreach (CardModel card in ActiveCards)
            if (card.Faction == Faction.Player && card.IsImportant)
                playerHandLoot++;

        if (playerHandLoot == 0)
            return DuelOutcome.Lose;

        // None means the duel continues.
        return DuelOutcome.None;
    }
    #endregion

    #region Update
    protected override void OnUpdate()
    {
        // While DuelManager blocks, no state updates and no transitions happen.
        if (DuelManager.Instance.IsBlocking) return;

        DuelState state = CurrentStateObject;

        // The state updates first, so an Outcome it sets is handled this same frame;
        // HandleOutcomeChange runs every frame while Outcome is not None, which is why the rescue
        // branch resets it.
        state.Update();

        // see if the game changed state
        if (Outcome != DuelOutcome.None)
            HandleOutcomeChange(Outcome);

        // On completion the old state loses focus before the name switches to Next, and the new
        // state then takes focus; Next must name a registered state.
        if (state.Complete)
        {
            state.OnLoseFocus();
            CurrentState = state.Next;
            CurrentStateObject.OnTakeFocus();
        }
    }
    #endregion

    #region Outcome
    protected virtual void HandleOutcomeChange(DuelOutcome outcome)
    {
        switch (outcome)
        {
            case DuelOutcome.Win: // player has won
                // The result is stored on the persistent DuelInfo; the rewards scene loads only
                // when the location lists at least one reward, otherwise its endScene loads.
                DuelInfo.Current.Outcome = DuelOutcome.Win;
                // we don't have to clean up globals for this as the story script is responsible and will do it on entry
                // A location without reward points carries no reward lists (rewards is null).
                if (DuelInfo.Current.location.rewards != null && DuelInfo.Current.location.rewards.Length > 0)
                    Application.LoadLevel("SceneRewards");
                else
                    Application.LoadLevel(DuelInfo.Current.endScene);
                break;
            case DuelOutcome.Lose: // player has lost
                // A prepared rescue is offered once per duel: Outcome goes back to None so play
                // resumes, and the next loss goes to the story scene. Both loss paths set the time
                // scale back to normal speed.
                if (m_RescuePrepped && !m_RescueShown)
                {
                    Time.timeScale = 1f;
                    Outcome = DuelOutcome.None;
                    DuelManager.Instance.DuelAction_ShowRescueAd();
                    m_RescueShown = true;
                }
                else
                {
                    Time.timeScale = 1f;
                    DuelInfo.Current.Outcome = DuelOutcome.Lose;
                    Application.LoadLevel("SceneStory");
                }
                break;
            case DuelOutcome.Retreat: // player has retreated
                // A retreat records its outcome and returns to the story scene, with no rescue
                // offer.
                DuelInfo.Current.Outcome = DuelOutcome.Retreat;
                Application.LoadLevel("SceneStory");
                break;
        }
    }
    #endregion
}
