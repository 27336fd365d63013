/*
 * Carries the reminder source and its success and fail scenes across a scene load to
 * PurchaseReminder; the first instance wins and later ones destroy themselves.
 */
using UnityEngine;

public class PurchaseReminderInfo : MonoBehaviour {
	public enum ReminderType {
		Duel,
		Campaign
	}
	public ReminderType source;

	public string successLevel;
	public string failLevel;

	public static PurchaseReminderInfo current {get; private set;}



	void Awake () {
		if (current == null) {
			current = this;

			DontDestroyOnLoad (gameObject);
		}
		else {
			Destroy (gameObject);
		}
	}

	void OnDestroy () {
		if (current == this) {
			current = null;
		}
	}
}
