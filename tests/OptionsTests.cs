/*
 * Drives the game's option menus from the story map and from a duel: pin toggles, the settings
 * dialog and how it persists, clearing the campaign with its confirm dialog, forfeiting, removing
 * a card, and a remove-ads purchase that fails. Each test starts through Harness.Fresh, either
 * directly or via Story or Duel. Story writes a save and boots to the map. Duel goes on from there
 * into the free trial duel and waits for the player's play. Harness.Fresh does not touch
 * EngineSettings, so any test that changes settings puts the defaults back in a finally block;
 * otherwise later tests would run with them.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests
{
	const string StartingCollection = "Cards/Lists/CL_StartingCollection";

	/// <summary>A saved campaign on that map, booted to the story map.</summary>
	static void Story (CampaignInfo state)
	{
		// Fresh must come before WriteSave, because Fresh deletes the tests' data folder where the
		// save is kept; writing first would erase the save.
		Harness.Fresh();
		Harness.WriteSave(state);
		Harness.BootTo("SceneStory");
		// One more second of frames after the scene loads, so the map is set up before anything is
		// clicked.
		Harness.Run(1);
	}

	/// <summary>The pause menu's Settings, then Clear campaign: the confirm dialog is up.</summary>
	static void AskToClear ()
	{
		Harness.Click("Shell/Options/Button");
		Harness.Click("CampaignOptions/Settings");
		Harness.Click("Settings/ClearCampaign");
		// The printed screen lists the dialog's question only while the confirm dialog is open.
		Assert.Contains("ConfirmReset/Question", ScreenPrinter.Print());
	}

	/// <summary>The settings' defaults, as a new run of the game holds them.</summary>
	static void DefaultSettings ()
	{
		// These match the values a new run of the game starts with. Before a Restart they make the
		// saved values, not leftovers from this run, the only thing that can produce the asserted
		// results.
		EngineSettings.VolumeMusic = 5;
		EngineSettings.EnableSoundEffects = true;
		EngineSettings.ScrollSensitivity = 2;
		EngineSettings.Vibrate = false;
		EngineSettings.FastForwardEnemyTurns = false;
	}

	[Fact]
	public void ThePauseMenuTogglesPinsAndExits ()
	{
		CampaignInfo state = Harness.NewCampaign(1);
		state.mapProgress = 1;
		// Only index 0 is won. Since LocationN stands for index N-1 (Location6 goes with index 5
		// in the forfeit test), Location1 is complete, Location2 is open and Location3 is locked.
		state.mapLocationCompletion = new BitArray(6) { [0] = true };
		Story(state);
		Assert.NotNull(ScreenPrinter.Find("Map/Location1"));
		Assert.NotNull(ScreenPrinter.Find("Map/Location3"));

		Harness.Press("Menu");
		// Opening the menu pauses the game: timeScale is 0 until OK restores it to 1.
		Assert.Equal(0, Time.timeScale);
		// Both pin kinds start shown, as the asserts above prove, so each click turns its kind
		// off.
		Harness.Click("CampaignOptions/LockedPins");
		Harness.Click("CampaignOptions/CompletePins");
		Harness.Click("CampaignOptions/OK");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Map.Current.ShowLockedPins);
		Assert.False(Map.Current.ShowCompletePins);
		Assert.Null(ScreenPrinter.Find("Map/Location1"));
		Assert.Null(ScreenPrinter.Find("Map/Location3"));
		Assert.NotNull(ScreenPrinter.Find("Map/Location2"));

		Harness.Click("Shell/Options/Button");
		// Turning locked pins back on shows Location3 at once, while the menu is still open;
		// complete pins stay hidden.
		Harness.Click("CampaignOptions/LockedPins");
		Assert.NotNull(ScreenPrinter.Find("Map/Location3"));
		Harness.Click("CampaignOptions/OK");
		// Going through another tab before Options checks that the tab route also reaches the
		// menu's Exit.
		Harness.Click("Shell/Tabs/Allies");
		Harness.Click("Shell/Tabs/Options");
		Harness.Click("CampaignOptions/Exit");
		Assert.Equal("SceneExit", Harness.Scene);
		Assert.Contains("The game has ended", ScreenPrinter.Print());
		// Host.LastError was cleared by Fresh, so null here means nothing went wrong anywhere
		// along this path.
		Assert.Null(Host.LastError);
	}

	[Fact]
	public void SettingsAreKeptAcrossARestartAndTakeEffect ()
	{
		try {
			Story(Harness.NewCampaign(0));
			Harness.Click("Shell/Options/Button");
			Harness.Click("CampaignOptions/Settings");
			// Volume starts at 5 and two Left presses leave it at 3. ScrollSpeed goes from 2 to 3
			// with one Right. Each toggle click flips its default.
			Harness.Click("Settings/Volume");
			Harness.Press("Left");
			Harness.Press("Left");
			Harness.Click("Settings/SoundEffects");
			Harness.Click("Settings/ScrollSpeed");
			Harness.Press("Right");
			Harness.Click("Settings/Vibrate");
			Harness.Click("Settings/FastForward");
			// Remove adverts fails unpaid: nothing changes, and the dialog closes.
			Harness.Click("Settings/RemoveAdverts");
			// Fresh left the purchase unpaid, so adverts stay on.
			Assert.True(GamePlatform.Instance.ShowAds);
			Assert.Null(ScreenPrinter.Find("Settings/OK"));
			Harness.Click("Shell/Options/Button");
			Harness.Click("CampaignOptions/Settings");
			// Reopening the dialog shows that the new volume was kept and not only drawn.
			Assert.Contains("Settings/Volume: Music volume [3]", ScreenPrinter.Print());
			Harness.Click("Settings/OK");
			Assert.Equal(1, Time.timeScale);

			// A new run starts from the defaults and reads the saved ones.
			DefaultSettings();
			// Restart removes everything alive but keeps the files, so the values asserted below
			// can only come from what was saved.
			Harness.Restart();
			Harness.RunUntil(() => Harness.Scene == "SceneStory");
			Assert.Equal(3, EngineSettings.VolumeMusic);
			Assert.False(EngineSettings.EnableSoundEffects);
			Assert.Equal(3, EngineSettings.ScrollSensitivity);
			Assert.True(EngineSettings.Vibrate);
			Assert.True(EngineSettings.FastForwardEnemyTurns);
			AudioSource[] music = Build.Get<AudioSource[]>(AudioManager.Instance, "musicSources");
			// The music source volume of 0.6 corresponds to the saved level 3. The music sources
			// are read from AudioManager's field by name.
			Assert.Contains(music, s => s.volume == 0.6f);
			Harness.Run(1);
			Harness.Click("Shell/Options/Button");
			Harness.Click("CampaignOptions/Settings");
			string screen = ScreenPrinter.Print();
			Assert.Contains("Settings/Volume: Music volume [3]", screen);
			Assert.Contains("Settings/FastForward: Fast-forward enemy turns [on]", screen);
		}
		finally {
			DefaultSettings();
		}
	}

	[Fact]
	public void AResetAfterARewardLeavesOnlyTheStartingCollection ()
	{
		Harness.Fresh();
		Harness.BootTo("Seq_Comic00_Intro");
		CardList[] decks = Harness.Campaign.customDecks;
		// Each deck must be a separate CardList; if they were shared, editing one deck would
		// change all three.
		Assert.NotSame(decks[0], decks[1]);
		Harness.Run(1);
		Harness.Click("Comic/Controls/Skip");
		// This copies what a finished duel leaves behind: a won DuelInfo with one pick from three
		// reward lists, ending on SceneStory. It is the same setup as RewardTests.WonDuel.
		DuelInfo info = new GameObject("DuelInfo").AddComponent<DuelInfo>();
		info.location = new LocationInfo { index = 0, playerPack = "", barricadePack = "", enemyPacks = new string[0],
			rewards = new[] { "Cards/Lists/Rewards/CL_Guns", "Cards/Lists/Rewards/CL_Melee", "Cards/Lists/Rewards/CL_Barricade" }, rewardCount = 1 };
		info.endScene = "SceneStory";
		info.Outcome = DuelOutcome.Win;
		Application.LoadLevel("SceneRewards");
		Harness.RunUntil(() => Harness.Scene == "SceneRewards");
		Harness.Run(2);
		// Declining the video offer keeps the pick count at 1, so a single pick finishes the
		// rewards.
		Harness.Click("AdPrompt/Prompt/Decline");
		Harness.Run(1);
		Harness.Click("Rewards/Reward1");
		Harness.Click("Popup/Root/Blocker");
		Harness.RunUntil(() => Harness.Scene == "SceneStory");
		Harness.Run(1);
		CardList start = Resources.Load<CardList>(StartingCollection);
		// The reward made the collection larger than the starting one, so the reset below has
		// something to undo.
		Assert.True(Harness.Campaign.collectedCards.Count > start.Count);

		AskToClear();
		Harness.Click("ConfirmReset/Clear");
		// Clearing restarts the campaign at the intro comic. Memory and the save file must both
		// hold the starting collection, and the last deck must hold the starting deck.
		Assert.Equal("Seq_Comic00_Intro", Harness.Scene);
		Assert.Equal(start.cards, Harness.Campaign.collectedCards.cards);
		Assert.Equal(start.cards, Harness.Saved().collectedCards.cards);
		Assert.Equal(Resources.Load<CardList>("Cards/Lists/CL_StartingDeck").cards, Harness.Saved().customDecks[2].cards);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CancellingTheResetKeepsTheCampaign ()
	{
		CampaignInfo state = Harness.NewCampaign(1);
		state.mapProgress = 2;
		Story(state);
		CampaignInfo before = Harness.Campaign;
		AskToClear();
		Harness.Click("ConfirmReset/Cancel");
		Assert.Equal("SceneStory", Harness.Scene);
		// Same, not Equal: cancelling must keep the exact campaign object and must not reload it.
		Assert.Same(before, Harness.Campaign);
		Assert.Equal(2, Harness.Saved().mapProgress);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(ScreenPrinter.Find("ConfirmReset/Question"));
	}

	[Fact]
	public void TheCancelKeyClosesADialogAsItsCancelButtonDoes ()
	{
		Story(Harness.NewCampaign(1));
		CampaignInfo before = Harness.Campaign;
		AskToClear();
		// The dialog puts focus on Cancel. The Cancel key has to do what that button does: close
		// the dialog, keep the campaign and unpause.
		Assert.Equal("ConfirmReset/Cancel", ScreenPrinter.Path(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject));
		Harness.Press("Cancel");
		Assert.Null(ScreenPrinter.Find("ConfirmReset/Question"));
		Assert.Same(before, Harness.Campaign);
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>The free trial duel at map 1's Petrol Station (no popups), up to the player's play.</summary>
	static void Duel ()
	{
		Story(Harness.NewCampaign(1));
		// Location6 is map 1's location index 5, the one the forfeit test checks.
		Harness.Click("Map/Location6");
		Harness.Click("Map/Display/Investigate");
		// Seeding just before the duel starts makes its draws the same on every run.
		UnityEngine.Random.InitState(1);
		// Declining the purchase offer still leads into the free trial duel.
		Harness.Click("Purchase/Cancel");
		Assert.Equal("SceneDuel", Harness.Scene);
		PlayerPlay();
	}

	static void PlayerPlay ()
	{
		// The global prefix is needed because this class's own Duel method hides the Duel type.
		// The wait lasts until the player can act and no animation is blocking, for up to 120
		// seconds.
		Harness.RunUntil(() => global::Duel.Current != null && global::Duel.Current.CurrentState == "PlayerPlay" && !DuelManager.Instance.IsBlocking, 120);
	}

	[Fact]
	public void AFailedRemoveAdsPurchaseLetsLoadingEnd ()
	{
		Story(Harness.NewCampaign(1));
		Harness.Click("Map/Location6");
		Harness.Click("Map/Display/Investigate");
		Harness.Click("Purchase/Cancel");
		// The loading screen offers RemoveAds. With the purchase unpaid it fails, and loading must
		// still finish within 10 seconds with adverts still on.
		Assert.NotNull(LoadingScreen.Current);
		Harness.Click("Loading/RemoveAds");
		Harness.RunUntil(() => LoadingScreen.Current == null, 10);
		Assert.True(GamePlatform.Instance.ShowAds);
		PlayerPlay();
		Assert.Null(Host.LastError);
	}

	[Fact]
	public void RemovingACardFreesItsSlot ()
	{
		Duel();
		Harness.Click("Controls/Options");
		Harness.Click("TurnOptions/RemoveCards");
		CardModel[] selectable = global::Duel.Current.SelectableCards;
		// The Survivor can never be removed, while a Barricade can.
		Assert.DoesNotContain(selectable, c => c.InternalClassName == "Survivor");
		CardModel barricade = selectable.First(c => c.InternalClassName == "Barricade");
		CardSlot slot = barricade.CurrentSlot;
		// The path joins row and column after the prefix, so row 1 and column 2 give "Table/12".
		Harness.Click("Table/" + slot.row + slot.column);
		Harness.RunUntil(() => !DuelManager.Instance.IsBlocking);
		Assert.False(barricade.CurrentSlot.IsValid);
		// The freed slot now holds a placeholder card named "Null". The duel goes back to
		// PlayerPlay with no Cancel control left on screen.
		Assert.Equal("Null", global::Duel.Current.ActiveCards.First(c => c.CurrentSlot == slot).InternalClassName);
		Assert.Equal("PlayerPlay", global::Duel.Current.CurrentState);
		Assert.Null(ScreenPrinter.Find("Controls/Cancel"));
	}

	[Fact]
	public void ForfeitLosesTheDuelAndTheMapComesBack ()
	{
		Duel();
		// The DuelInfo is kept here so its Outcome can still be read after the scene has changed.
		DuelInfo info = DuelInfo.Current;
		Harness.Press("Pause");
		Harness.Click("TurnOptions/Forfeit");
		Harness.RunUntil(() => Harness.Scene == "SceneStory");
		Harness.Run(1);
		Assert.Equal(DuelOutcome.Lose, info.Outcome);
		// A loss leaves mapProgress at 0 and index 5 unmarked in the save, so Location6 is offered
		// again.
		Assert.Equal(0, Harness.Campaign.mapProgress);
		Assert.False(Harness.Saved().mapLocationCompletion[5]);
		Assert.NotNull(ScreenPrinter.Find("Map/Location6"));
	}

	[Fact]
	public void SettingsFromTheDuelFastForwardTheZombieTurn ()
	{
		try {
			Duel();
			Harness.Click("Controls/Options");
			Harness.Click("TurnOptions/Settings");
			Harness.Click("Settings/FastForward");
			Harness.Click("Settings/OK");
			Assert.Equal(1, Time.timeScale);
			Assert.Contains("Controls/Zombies", ScreenPrinter.Print());
			Harness.Click("Controls/EndTurn");
			// Ending the turn can ask for a discard; Cancel keeps the hand so the turn moves on.
			if (global::Duel.Current.CurrentState == "PlayerDiscard") Harness.Click("Controls/Cancel");
			Harness.RunUntil(() => global::Duel.Current.CurrentState.StartsWith("Enemy"));
			// With fast-forward on, an enemy turn runs at timeScale 8.
			Assert.Equal(8, Time.timeScale);
			Assert.True(DuelManager.Instance.FastForward);
		}
		finally {
			DefaultSettings();
		}
	}
}
