/*
 * Shows a sequence of ally rewards one at a time and lets the player preview each ally's hero card
 * and deck before moving on. The card packs named by AllyRewardInfo.Current are loaded into three
 * parallel arrays indexed by currentIndex, holding each pack, its hero card and its deck. A
 * preview blanks the UI and hands control to a popup or scroll view, whose callback restores the
 * controls. HandleOK advances to the next ally and leaves for the next scene after the last one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class AllyInfo : ShelterBehaviour {

	[SerializeField] Button allyButton;
	[SerializeField] Text allyText;
	[SerializeField] GameObject selection;

	/// <summary>
	/// allies, heros and decks share one index: entry i of each comes from the i-th path in
	/// AllyRewardInfo.Current.allies.
	/// </summary>
	CardPack[] allies;
	int currentIndex;

	CardModel[] heros;
	CardModel[][] decks;



	void SetAllyName () {
		allyText.text = allies[currentIndex].hero.title;
	}

	public void PreviewAlly () {
		SceneManager.Current.SetUIState ("blank");

		PopupController.Current.Show (heros[currentIndex], 0, null, EndPreviewAlly);

		AudioManager.Instance.PlayEffect (AudioManager.ClipHandle.ImpactMiss);
	}

	public void PreviewDeck () {
		SceneManager.Current.SetUIState ("blank");

		ScrollController.Current.Show (decks[currentIndex], null, EndPreviewDeck);

		AudioManager.Instance.PlayEffect (AudioManager.ClipHandle.ImpactMiss);
	}

	/// <summary>
	/// With two allies, OK at index 0 moves to 1 and shows its name. OK at index 1 reaches 2, which
	/// equals the length, so the next scene loads and the persistent reward holder is destroyed
	/// instead of reading past the end.
	/// </summary>
	public void HandleOK () {
		++currentIndex;

		if (currentIndex >= allies.Length) {
			Application.LoadLevel (AllyRewardInfo.Current.nextScene);

			Destroy (AllyRewardInfo.Current.gameObject);
		}
		else {
			SetAllyName();
		}

		AudioManager.Instance.PlayEffect (AudioManager.ClipHandle.ImpactMiss);
	}

	void EndPreviewAlly () {
		SceneManager.Current.SetUIState ("controls");

		AudioManager.Instance.PlayEffect (AudioManager.ClipHandle.ImpactMiss);
	}

	void EndPreviewDeck (CardModel model) {
		SceneManager.Current.SetUIState ("controls");

		AudioManager.Instance.PlayEffect (AudioManager.ClipHandle.ImpactMiss);
	}

	public void HideDeck () {
		ScrollController.Current.Hide();
		SceneManager.Current.SetUIState ("controls");

		AudioManager.Instance.PlayEffect (AudioManager.ClipHandle.ImpactMiss);
	}

	protected override IEnumerator LoadAssets () {
		yield return null;

		int numAllies = AllyRewardInfo.Current.allies.Length;

		allies = new CardPack[numAllies];
		heros = new CardModel[numAllies];
		decks = new CardModel[numAllies][];

		for (int ally = 0; ally < numAllies; ++ally) {
			allies[ally] = Resources.Load<CardPack> (AllyRewardInfo.Current.allies[ally]);
			yield return null;

			heros[ally] = CardFactory.Instance.CreateCardInstance (allies[ally].hero);
			yield return null;

			Resources.Load<Texture2D> (allies[ally].hero.texture);
			yield return null;

			List<CardModel> deck = new List<CardModel> (allies[ally].cards.Count);
			foreach (Card card in allies[ally].cards) {
				deck.Add (CardFactory.Instance.CreateCardInstance (card));
				yield return null;

				Resources.Load<Texture2D> (card.texture);
				yield return null;
			}

			decks[ally] = deck.ToArray();
		}

		yield return null;
	}

	/// <summary>
	/// Builds the same arrays as LoadAssets in one pass without yielding and assigns fresh arrays.
	/// It then shows the name at the current index and gives selection focus.
	/// </summary>
	protected override void DeferredStart () {
		int numAllies = AllyRewardInfo.Current.allies.Length;

		allies = new CardPack[numAllies];
		heros = new CardModel[numAllies];
		decks = new CardModel[numAllies][];

		for (int ally = 0; ally < numAllies; ++ally) {
			allies[ally] = Resources.Load<CardPack> (AllyRewardInfo.Current.allies[ally]);
			heros[ally] = CardFactory.Instance.CreateCardInstance (allies[ally].hero);

			Resources.Load<Texture2D> (allies[ally].hero.texture);

			List<CardModel> deck = new List<CardModel> (allies[ally].cards.Count);
			foreach (Card card in allies[ally].cards) {
				deck.Add (CardFactory.Instance.CreateCardInstance (card));

				Resources.Load<Texture2D> (card.texture);
			}

			decks[ally] = deck.ToArray();
		}

		SetAllyName();

		EventSystem.current.SetSelectedGameObject (selection);
	}
}
