using UnityEngine.EventSystems;

/// <summary>
/// Event data carrying the card that was chosen.
/// </summary>
public class CardEventData : BaseEventData
{
	public CardEventData(EventSystem eventSystem, CardModel card) : base(eventSystem)
	{
		Card = card;
	}

	public CardModel Card { get; private set; }
}
