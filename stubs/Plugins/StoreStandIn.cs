// Stand-in for the store/billing service (an IPlatformInterface). The player has not paid: the
// game runs as a trial, a purchase or restore fails, and no review, mail or share is shown.
using System;
using UnityEngine;

public class StoreStandIn : IPlatformInterface {
	/// <summary>
	/// Whether the full game is owned. Only a test's own call sets it; nothing in the game,
	/// the player, a setting, a file or a date does.
	/// </summary>
	public static bool Paid { get; set; }

	public bool Blocking { get { return false; } }

	public bool IsTrial { get { return !Paid; } }

	public bool SupportStoreReview { get { return false; } }

	public void ShowStorePurchase (Action<bool> transactionHandler) {
		transactionHandler (Paid);
	}

	public void ShowStoreReview () {}

	public void RestorePurchases () {
		Debug.Log ("Store: no purchases to restore");
	}

	public void ComposeEmail (string address, string subject, string body) {}

	public void ShareTwitter (string message, Texture2D image = null) {}

	public void ShareFacebook (string message, Texture2D image = null) {}
}
