/*
 * Abstracts platform services: store purchase and review, purchase restore, email and social
 * sharing. Purchase results come back through a bool callback.
 */
using System;
using UnityEngine;

public interface IPlatformInterface {
	
	bool Blocking { get; }

	bool IsTrial { get; }
	
	bool SupportStoreReview { get; }

	void ShowStorePurchase(Action<bool> transactionHandler);

	void ShowStoreReview();

	void RestorePurchases();

	void ComposeEmail(string address, string subject, string body);
	
	void ShareTwitter(string message, Texture2D image = null);
	
	void ShareFacebook(string message, Texture2D image = null);
}
