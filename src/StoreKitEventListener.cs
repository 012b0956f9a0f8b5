using System;
using UnityEngine;

/// <summary>
/// Hands the store's answers to the shop: each shows on the processing popup, and a paid product
/// goes through Purchases before the screens that show it refresh.
/// </summary>
public class StoreKitEventListener : MonoBehaviour
{
	public static event Action purchasedSomethingEvent;

	void OnEnable()
	{
		StoreKitManager.purchaseSuccessfulEvent += purchaseSuccessful;
		StoreKitManager.purchaseFailedEvent += purchaseFailed;
		StoreKitManager.restoreTransactionsFinishedEvent += restoreTransactionsFinished;
	}

	void OnDisable()
	{
		StoreKitManager.purchaseSuccessfulEvent -= purchaseSuccessful;
		StoreKitManager.purchaseFailedEvent -= purchaseFailed;
		StoreKitManager.restoreTransactionsFinishedEvent -= restoreTransactionsFinished;
	}

	void purchaseSuccessful(string productIdentifier)
	{
		// Coin products carry their amount in their name, e.g. "coins1000".
		if (productIdentifier.StartsWith("coins"))
			Constants.purchases.AddCoins(int.Parse(productIdentifier.Substring(5)));
		else if (productIdentifier == "Multiplayer")
			Constants.purchases.Buy_hasMultiplayer();
		else if (productIdentifier == "PredictionMarker")
			Constants.purchases.Buy_hasMarkerFacility();
		else if (productIdentifier == "RemoveID")
			Constants.purchases.Buy_hasRemovedIAd();
		ShopProcessing.Instance.SetStatusMessage("Purchased successfully");
		if (purchasedSomethingEvent != null)
			purchasedSomethingEvent();
	}

	void purchaseFailed(string error)
	{
		ShopProcessing.Instance.SetStatusMessage(error);
	}

	void restoreTransactionsFinished(int restored)
	{
		ShopProcessing.Instance.SetStatusMessage(restored == 0 ? "Nothing to restore" : "Purchases restored");
	}
}
