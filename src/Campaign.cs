/*
 * Data asset for a campaign: its title, map names, and starting card list assets.
 */
using UnityEngine;

public class Campaign : ScriptableObject
{
	public string title;
	public string[] maps;
	[UnityAsset(typeof(CardList), "asset")]
	public string startingCards;
	[UnityAsset(typeof(CardList), "asset")]
	public string startingCollection;
}
