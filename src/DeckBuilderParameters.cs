/*
 * Pairs a faction's saved decks with its card inventory; a value is valid only when both are set.
 */
using UnityEngine;

[System.Serializable]
public struct DeckBuilderParameters {
	public CardList[] decks;
	public CardList inventory;

	public DeckBuilderParameters(CardList [] decks, CardList inventory) {
		this.decks = decks;
		this.inventory = inventory;
	}

	public static DeckBuilderParameters invalid = new DeckBuilderParameters(null, null);
	public bool IsValid
	{
		get { return decks != null && inventory != null; }
	}
}
