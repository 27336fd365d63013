/*
 * Boots the game from SceneStartup and follows the first-run path: intro comic, then map 0 with
 * its tutorial map. It also checks that a saved campaign comes back after a restart, that skipping
 * a comic lands on its end scene, and that the comic camera moves between pages.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartPlaysTheIntroThenShowsMapZero ()
	{
		Harness.Fresh();
		Harness.BootTo("Seq_Comic00_Intro");
		// The campaign already exists while the intro plays, before the map is reached.
		Assert.NotNull(SessionManager.Instance.CampaignState);
		Harness.RunUntil(() => Harness.Scene == "SceneStory", 120);
		Harness.Run(1);
		Assert.NotNull(TutorialMap.Current);
		Assert.Contains("Map/Location1", ScreenPrinter.Print());
	}

	[Fact]
	public void ASavedStateSurvivesARestart ()
	{
		Harness.Fresh();
		Harness.BootTo("Seq_Comic00_Intro");
		CardListElement first = Harness.Campaign.collectedCards.cards[0];
		// 130 and progress 2 differ from a new campaign, so seeing them after the restart proves
		// the save was loaded.
		Harness.Campaign.collectedCards.cards[0] = new CardListElement(first.card, 130);
		Harness.Campaign.mapProgress = 2;
		Assert.True(SessionManager.Instance.Save());

		Harness.Restart();
		Harness.RunUntil(() => Harness.Scene == "SceneStory");
		Assert.Equal(130, Harness.Campaign.collectedCards.cards[0].number);
		Assert.Equal(2, Harness.Campaign.mapProgress);
		// SelectedAlly was never set and comes back as -1.
		Assert.Equal(-1, Harness.Campaign.SelectedAlly);
	}

	[Fact]
	public void SkippingAComicEndsOnItsCompletionScene ()
	{
		Harness.Fresh();
		Harness.BootTo("Seq_Comic00_Intro");
		Harness.Run(1);
		Harness.Click("Comic/Controls/Skip");
		Assert.Equal("SceneStory", Harness.Scene);
	}

	[Fact]
	public void AtAPageSwitchTheShownPageMovesOneViewportAlong ()
	{
		Harness.Fresh();
		Harness.BootTo("Seq_Comic00_Intro");
		ComicManager comic = ScreenPrinter.Find("Comic").GetComponent<ComicManager>();
		// Waits until some camera shows the first panel, then records where its viewport is.
		Harness.RunUntil(() => comic.cameras.Any(c => c.Panel == comic.panels[0]));
		ComicCamera first = comic.cameras.Single(c => c.Panel == comic.panels[0]);
		Rect shown = first.ViewportRect;
		Harness.RunUntil(() => comic.panels[0].Complete);
		Harness.Run(0.3f);
		// 0.3 seconds after the panel completes, the same camera's viewport has moved on.
		Assert.NotEqual(shown, first.ViewportRect);
	}
}
