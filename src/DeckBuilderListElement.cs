/*
 * One card row of the deck builder: it shows how many copies are used out of those available and
 * lets the player change the count or inspect the card. The count lives in the builder's Editing
 * list at this row's Index, so every read and write goes through DeckBuilder.Current.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System;


public class DeckBuilderListElement : MonoBehaviour, ISubmitHandler, ICancelHandler 
{
	public int Index { get; set; }
	public int Available { get; set; }
	public Card Card { get; set; }

	[SerializeField]
	private Button buttonIncrement;
	[SerializeField]
	private Button buttonDecrement;
	[SerializeField]
	private Button buttonInspect;

	public Button ButtonInspect
	{
		get { return buttonInspect; }
	}

	[SerializeField]
	private Text captionName;
	[SerializeField]
	private Text captionCount;

	#region monobehaviour

	private void Start()
	{
		captionName.text = Card.title;
		UpdateViewNumber();

		buttonIncrement.interactable = CanIncrement();
		buttonDecrement.interactable = CanDecrement();
	}

	#endregion

	/// <summary>
	/// Writes are clamped to 0..Available and ignored when unchanged; only a real change marks the
	/// builder dirty and refreshes the row. For example, Decrement at 0 asks for -1, which clamps
	/// to 0 and changes nothing.
	/// </summary>
	public int NumUsed
	{
		get { return DeckBuilder.Current.Editing.cards[Index].number; }
		set 
		{
			int newNumber = Mathf.Clamp(value, 0, Available);
			if (newNumber != DeckBuilder.Current.Editing.cards[Index].number) {
				CardListElement element = DeckBuilder.Current.Editing.cards[Index];
				element.number = newNumber;
				// The entry is stored back so the change reaches the list even when the indexer
				// returns a copy.
				DeckBuilder.Current.Editing.cards[Index] = element;
				DeckBuilder.Current.IsDirty = true;
				UpdateViewNumber();
			}
		}
	}

	private void UpdateViewNumber()
	{
		captionCount.text = string.Format("{0}/{1}", NumUsed, Available);
		buttonIncrement.interactable = CanIncrement();
		buttonDecrement.interactable = CanDecrement();
	}

	public bool CanDecrement()
	{
		return (NumUsed > 0);
	}

	public bool CanIncrement()
	{
		return (NumUsed < Available);
	}

	public void Increment()
	{
		NumUsed++;
		AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
	}

	public void Decrement()
	{
		NumUsed--;
		AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
	}

	public void Inspect()
	{
		DeckBuilder.Current.InspectCard(Card);
		AudioManager.Instance.PlayEffect(AudioManager.ClipHandle.ImpactMiss);
	}

	#region Selectables

	/// <summary>
	/// After the change, focus returns to the row itself 0.05 seconds later.
	/// </summary>
	public void HandleIncrementSelect()
	{
		Increment();
		Invoke("SelectRoot", 0.05f);
	}

	public void HandleDecrementSelect()
	{
		Decrement();
		Invoke("SelectRoot", 0.05f);
	}

	private void SelectRoot()
	{
		EventSystem.current.SetSelectedGameObject(gameObject);
	}

	#endregion

	#region Event Handlers

	public void OnSubmit(BaseEventData eventData)
	{
		Inspect();
	}

	public void OnCancel(BaseEventData eventData)
	{
		DeckBuilder.Current.OnCancel(eventData);
	}

	#endregion
}
