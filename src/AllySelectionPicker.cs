/*
 * Gives the chosen object input focus when enabled. On disable, it hides the card scroll view and
 * destroys any loaded cards.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AllySelectionPicker : MonoBehaviour
{
	[SerializeField] GameObject selection;

	void OnEnable()
	{
		EventSystem.current.SetSelectedGameObject(selection);
	}

	void OnDisable()
	{
		ScrollController.Current.Hide();
		if (CardFactory.Instance != null) {
			CardFactory.Instance.DestroyLoadedCards();
		}
	}
}
