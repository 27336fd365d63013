using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Duel tutorial.
/// </summary>
public abstract class DuelTutorial : Tutorial
{
	/// <summary>
	/// Scripted values are used in order, then the normal behaviour takes over.
	/// </summary>
	[SerializeField] protected TutorialCard[] cards = null;
	[SerializeField] private int[] rolls = null;
	[SerializeField] private int[] drawCounts = null;
	[SerializeField] private string endLevel = null;

	private int rollIndex;
	private int drawIndex;
	protected bool allowDiscard = true;

	/// <summary>
	/// Gets the current cast.
	/// </summary>
	public static DuelTutorial CurrentCast
	{
		get
		{
			// The cast throws if the current tutorial is not a DuelTutorial.
			return (DuelTutorial)Current;
		}
	}

	/// <summary>
	/// Gets the cards.
	/// </summary>
	public TutorialCard[] Cards
	{
		get { return cards; }
	}

	/// <summary>
	/// Gets whether discarding is allowed.
	/// </summary>
	public bool AllowDiscard
	{
		get { return allowDiscard; }
	}

	/// <summary>
	/// Gets the dice roll to use.
	/// </summary>
	/// <returns>An integer.</returns>
	public int GetDiceRoll()
	{
		// Scripted rolls apply only while tutorials are enabled. After the list runs out, the roll
		// falls back to a fair 1 to 6.
		if (EngineSettings.ShowTutorials && (rollIndex < rolls.Length))
		{
			// The index only advances, so each scripted value is used once per instance.
			rollIndex++;
			return rolls[rollIndex - 1];
		}
		else
		{
			return Random.Range(1, 7);
		}
	}

	/// <summary>
	/// Gets the draw count to use.
	/// </summary>
	/// <returns>An integer.</returns>
	public int GetDrawCount()
	{
		// Scripted draw counts also need this tutorial to have control, and otherwise the count is
		// 5. Both players' draws use the same sequence.
		if (HasControl && EngineSettings.ShowTutorials && (drawIndex < drawCounts.Length))
		{
			drawIndex++;
			return drawCounts[drawIndex - 1];
		}
		else
		{
			return 5;
		}
	}

	/// <summary>
	/// Complete this instance.
	/// </summary>
	public void Complete()
	{
		Application.LoadLevel(endLevel);
	}

	/// <summary>
	/// Hides everything.
	/// </summary>
	public override void HideAll()
	{
		// Tutorial cards are hidden as well as the base faders.
		base.HideAll();

		foreach (TutorialCard card in cards)
		{
			card.Visible = false;
		}
	}

	/// <summary>
	/// Shows the duel menu.
	/// </summary>
	public void ShowDuelOptions()
	{
		DuelManager.Instance.HandleTurnOptionsButtonClick();
	}

	/// <summary>
	/// Gets the preferred UI state, if any.
	/// </summary>
	/// <returns>A string.</returns>
	public virtual string GetPreferredUIState()
	{
		return "none";
	}

	#region Abstract methods

	/// <summary>
	/// Determines whether this instance can select card.
	/// </summary>
	/// <returns><c>true</c> if this instance can select card; otherwise, <c>false</c>.</returns>
	public abstract bool CanSelectCard(string title, CardSlot slot);

	/// <summary>
	/// Handles the button press.
	/// </summary>
	public abstract void HandleButtonPress();

	/// <summary>
	/// Handles the cancel press.
	/// </summary>
	public abstract void HandleCancelPress();

	/// <summary>
	/// Handles selection from the hand.
	/// </summary>
	/// <param name="title">Title.</param>
	public abstract void HandleSelectFromHand(string title);

	/// <summary>
	/// Handles selection from the table.
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="slot">Slot.</param>
	public abstract void HandleSelectFromTable(string title, CardSlot slot);

	/// <summary>
	/// Handles the entering of a new duel state.
	/// </summary>
	/// <param name="title">Current duel state name.</param>
	public abstract void HandleEnterDuelState(string title);
	#endregion

	#region IMenuButtonHandler implementation

	/// <summary>
	/// Called when the menu button is pressed.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public override void OnMenuButton(BaseEventData eventData)
	{
		TurnOptionsHandler.Current.Show();
	}

	/// <summary>
	/// Called when the pause button is pressed.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public override void OnPauseButton(BaseEventData eventData)
	{
		TurnOptionsHandler.Current.Show();
	}
	#endregion
}
