/*
 * Shows one faction's hand, graveyard or draw deck as a pile: after the deferred start it takes
 * the matching CardDeck from the current duel, subscribes to its card list's add and remove
 * events, and recounts on each change to swap the pile texture and toggle the counter.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CardStackView : ShelterBehaviour {
	public enum DeckType {
		Hand,
		Graveyard,
		Deck
	}
	
	public Texture textureEmpty;
	public Texture textureCardBack;
	
	public Faction faction;
	public DeckType type;
	private CardDeck deck;
	
	public GameObject canvasObject;
	public Text counter;
	public MeshRenderer meshRenderer;
	
	protected override void DeferredStart () {
		base.DeferredStart ();
		
		switch(type) {
		case DeckType.Graveyard:
			deck = Duel.Current.Factions[faction].Graveyard;
			break;
		case DeckType.Hand:
			deck = Duel.Current.Factions[faction].Hand;
			break;
		case DeckType.Deck:
			deck = Duel.Current.Factions[faction].DuelDeck;
			break;
		}
		
		deck.Cards.onAdd += CardAddHandler;
		deck.Cards.onRemove += CardRemoveHandler;
		
		// Initial sync, since the handlers only fire on later changes.
		HandleDeckChange (deck.Cards);
	}
	
	void CardAddHandler (TrackableLinkedList<CardModel> list, LinkedListNode<CardModel> added) {
		HandleDeckChange (list);
	}
	
	void CardRemoveHandler (TrackableLinkedList<CardModel> list, CardModel removed) {
		HandleDeckChange (list);
	}
	
	private void HandleDeckChange ( TrackableLinkedList<CardModel> list ) {
		int counterCount = 0;
		foreach ( CardModel model in list ) {
			// Entries whose InternalClassName is "Null" are not counted, so a list holding only
			// such entries shows as empty.
			if ( model.InternalClassName != "Null" ) {
				counterCount ++;
			}
		}
		
		if ( counterCount == 0 ) {
			if (canvasObject != null) {
				canvasObject.SetActive (false);
			}
			counter.enabled = false;
			
			meshRenderer.material.mainTexture = textureEmpty;
		} else {
			if (canvasObject != null) {
				canvasObject.SetActive (true);
			}
			counter.enabled = true;
			
			meshRenderer.material.mainTexture = textureCardBack;
			// D2 pads to two digits, e.g. 7 becomes "07".
			counter.text = counterCount.ToString ("D2");
		}
	}
}
