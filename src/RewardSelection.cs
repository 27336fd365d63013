using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text;
using System.Collections;

/// <summary>
/// Reward selection.
/// </summary>
public class RewardSelection : MonoBehaviour, ICancelHandler, IMenuButtonHandler
{
	[SerializeField] private Button[] buttons = null;
	[SerializeField] private Text[] rewardTitles = null;
	[SerializeField] private Image[] rewardImages = null;
	[SerializeField] private Sprite[] rewardIllustrations = null;
	[SerializeField] private Text rewardCounter = null;
	[SerializeField] private GameObject selection = null;

	private CardList[] rewardPacks;
	private int rewardCount;
	private int rewardTotal;
	private bool showSponsoredRewardAd;
	private bool showRewardAd;
	private bool adVisible;

	/// <summary>
	/// Gets the illustration.
	/// </summary>
	/// <returns>The illustration.</returns>
	/// <param name="title">Title.</param>
	private Sprite GetIllustration(string title)
	{
		// Titles are matched by prefix in this order, so "Gun Mods" must be tested before "Guns"
		// or it would take the Guns illustration. An unmatched title yields no sprite.
		if (title.StartsWith("Barricade"))
		{
			return rewardIllustrations[0];
		}
		else if (title.StartsWith("General"))
		{
			return rewardIllustrations[1];
		}
		else if (title.StartsWith("Gun Mods"))
		{
			return rewardIllustrations[2];
		}
		else if (title.StartsWith("Guns"))
		{
			return rewardIllustrations[3];
		}
		else if (title.StartsWith("Melee"))
		{
			return rewardIllustrations[4];
		}

		return null;
	}

	private void Start()
	{
		adVisible = false;

		// Fixed at three packs to match the three buttons. A location listing more than three
		// reward lists overruns this array, and fewer leaves trailing entries null.
		rewardPacks = new CardList[3];

		string[] rewardLists = DuelInfo.Current.location.rewards;
		for (int i = 0; i < rewardLists.Length; i++)
		{
			rewardPacks[i] = Resources.Load<CardList>(rewardLists[i]);

			rewardTitles[i].text = rewardPacks[i].title;
			rewardImages[i].sprite = GetIllustration(rewardPacks[i].title);
		}

		rewardCount = DuelInfo.Current.location.rewardCount;
		rewardTotal = rewardCount;
		UpdateCounter();

		// A sponsored interstitial only follows multi-pick rewards, and the rewarded video offer
		// only a single pick, so at most one of the two ads applies to a duel.
		showSponsoredRewardAd = ((rewardTotal > 1) && (GamePlatform.Instance.SupportInterstitialAds));
		showRewardAd = ((rewardTotal == 1) && GamePlatform.Instance.SupportRewardedVideoAds && ((EngineSettings.DisableBannersOnly) || (GamePlatform.Instance.ShowAds)));

		if (showRewardAd)
		{
			// Selection focus is given to the button only after the ad offer finishes, so the
			// player cannot pick while the prompt is pending.
			StartCoroutine(RewardFader());
		}
		else
		{
			selection.GetComponent<Button>().Select();
		}
	}

	/// <summary>
	/// Handles a reward selection.
	/// </summary>
	/// <param name="index">Index.</param>
	public void HandleRewardSelection(int index)
	{
		// Picks are ignored while the rewarded video offer is still pending, and once every pick
		// is used.
		if ((rewardCount > 0) && (!showRewardAd))
		{
			CardList pack = rewardPacks[index];
			int total = pack.Count;
			// Weighted pick: a value from 1 to the pack's card count is matched against a running
			// sum of each element's number. For example, with counts 2 and 3, rolls 1 to 2 give
			// the first card and 3 to 5 the second.
			int selected = Random.Range(1, total + 1);
			int current = 0;

			// Get the player something random.
			AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
			foreach (CardListElement element in pack.cards)
			{
				current += element.number;

				if (current >= selected)
				{
					// Add to the collection.
					string cardCode = element.card;
					CardList collected = SessionManager.Instance.CampaignState.collectedCards;

					int collectedIndex = collected.GetIndex(cardCode);
					if (collectedIndex == -1)
					{
						collected.cards.Add(new CardListElement(cardCode, 1));
					}
					else
					{
						// The element is read, changed and written back, which is required if
						// CardListElement is a struct, since otherwise the increment would be
						// lost.
						CardListElement collectedElement = collected.cards[collectedIndex];
						collectedElement.number++;
						collected.cards[collectedIndex] = collectedElement;
					}

					CardModel card = CardFactory.Instance.CreateCardInstance(cardCode, false);
					// The pick is only counted down when the popup completes, so further clicks
					// during the popup can grant extra cards.
					PopupController.Current.Show(card, 15.0f, null, PopupComplete);

					break;
				}
			}
		}
	}

	/// <summary>
	/// Called when the popup completes.
	/// </summary>
	private void PopupComplete()
	{
		// The collection is saved only after the final pick, before leaving or showing the ad.
		rewardCount--;

		if (rewardCount == 0)
		{
			if (showSponsoredRewardAd)
			{
				if (EngineSettings.DisableBannersOnly || GamePlatform.Instance.ShowAds)
				{
					SessionManager.Instance.Save();
					// The counter is refreshed to show 0 before the interstitial plays.
					UpdateCounter();
					StartCoroutine(SponsoredRewardFader());
				}
				else
				{
					SessionManager.Instance.Save();
					Application.LoadLevel("SceneStory");
				}
			}
			else
			{
				SessionManager.Instance.Save();
				Application.LoadLevel("SceneStory");
			}
		}
		else
		{
			UpdateCounter();
			AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
		}
	}

	/// <summary>
	/// Updates the counter.
	/// </summary>
	private void UpdateCounter()
	{
		// The capacity is only a starting size; longer counts still append correctly.
		StringBuilder sb = new StringBuilder(3);
		sb.Append(rewardCount);
		sb.Append('/');
		sb.Append(rewardTotal);
		rewardCounter.text = sb.ToString();
	}

	/// <summary>
	/// Offers a rewarded video ad for an extra reward.
	/// </summary>
	/// <returns>The coroutine.</returns>
	private IEnumerator RewardFader()
	{
		adVisible = true;

		float timer = 0;
		// Waits up to 30 seconds for the rewarded video to become ready, then gives up and allows
		// picking without the offer.
		while (GamePlatform.Instance.IsRewardedVideoAdReady == AdStatus.Waiting)
		{
			yield return null;

			timer += Time.deltaTime;
			if (timer > 30)
			{
				// Taking too long, just bail out.
				adVisible = false;
				showRewardAd = false;
				yield break;
			}
		}

		if (GamePlatform.Instance.IsRewardedVideoAdReady != AdStatus.Available)
		{
			// No ads ready for us, just bail out.
			adVisible = false;
			showRewardAd = false;
			yield break;
		}

		// Fade out the music.
		AudioManager.Instance.FadeOutMusic(1.0f);

		// Wait a second.
		yield return new WaitForSeconds(1.0f);

		if (AdPromptReward.current != null)
		{
			AdPromptReward.current.Show();
			while (AdPromptReward.current.blocking)
			{
				yield return null;
			}

			if (AdPromptReward.current.rewarded)
			{
				// An accepted reward adds one pick to both the remaining count and the total.
				rewardCount++;
				rewardTotal++;
				UpdateCounter();
			}
		}

		// Fade in the music.
		AudioManager.Instance.FadeInMusic(1.0f);

		// Wait a second.
		yield return new WaitForSeconds(1.0f);

		selection.GetComponent<Button>().Select();

		// This is cleared last, so picks stay blocked until the selection button has focus.
		showRewardAd = false;
	}

	/// <summary>
	/// Shows the sponsored interstitial ad, then returns to the story.
	/// </summary>
	/// <returns>The coroutine.</returns>
	private IEnumerator SponsoredRewardFader()
	{
		adVisible = true;

		float timer = 0;
		// The interstitial gets only 3 seconds to load, and every bail-out path still goes back to
		// the story.
		while (GamePlatform.Instance.IsInterstitialAdReady == AdStatus.Waiting)
		{
			yield return null;

			timer += Time.deltaTime;
			if (timer > 3)
			{
				// Taking too long, just bail out.
				adVisible = false;
				showSponsoredRewardAd = false;
				Application.LoadLevel("SceneStory");
				yield break;
			}
		}

		if (GamePlatform.Instance.IsInterstitialAdReady != AdStatus.Available)
		{
			// No ads ready for us, just bail out.
			adVisible = false;
			showSponsoredRewardAd = false;
			Application.LoadLevel("SceneStory");
			yield break;
		}
		
		// Fade out the music.
		AudioManager.Instance.FadeOutMusic(1.0f);

		// Wait a second.
		yield return new WaitForSeconds(1.05f);

		// The completion callback clears adVisible, and the loop below waits on it. If the
		// callback never fires, the scene never leaves.
		GamePlatform.Instance.ShowInterstitialAd(() =>
		{
			adVisible = false;
		});

		while (adVisible)
		{
			yield return null;
		}

		// Fade in the music.
		AudioManager.Instance.FadeInMusic(1.0f);

		// Wait a second.
		yield return new WaitForSeconds(1.05f);

		showSponsoredRewardAd = false;

		Application.LoadLevel("SceneStory");
	}

	#region ICancelHandler implementation

	/// <summary>
	/// Raises the cancel event.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnCancel(BaseEventData eventData)
	{
	}

	#endregion

	#region IMenuButtonHandler implementation

	/// <summary>
	/// Called when the menu button is pressed.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnMenuButton(BaseEventData eventData)
	{
	}

	#endregion
}
