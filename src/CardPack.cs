/*
 * ScriptableObject asset holding a titled card list and one hero card.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardPack : ScriptableObject {
	public string title;
	public List<Card> cards;
	public Card hero;
}
