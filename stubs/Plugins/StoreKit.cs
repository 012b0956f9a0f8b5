// Stand-in for Prime31's StoreKit plug-in, the app store's billing. There is no store here: a
// second after it is asked, every purchase is answered as not paid and a restore finds no earlier
// purchase. Only a test's own call to PayForTests makes purchases answer as paid.
using System;
using UnityEngine;

public static class StoreKitBinding
{
    static bool pays;

    public static void PayForTests(bool paid) { pays = paid; }

    public static void purchaseProduct(string productIdentifier, int quantity)
    {
        StoreKitManager.Answer(pays ? "purchaseSuccessful" : "purchaseFailed", productIdentifier);
    }

    public static void restoreCompletedTransactions() { StoreKitManager.Answer("restoreTransactionsFinished", null); }
}

public class StoreKitManager : MonoBehaviour
{
    public static event Action<string> purchaseSuccessfulEvent, purchaseFailedEvent;
    public static event Action<int> restoreTransactionsFinishedEvent;
    static StoreKitManager instance;
    string product;

    internal static void Answer(string method, string productIdentifier)
    {
        if (!instance)
        {
            instance = new GameObject("StoreKitManager").AddComponent<StoreKitManager>();
            DontDestroyOnLoad(instance.gameObject);
        }
        instance.product = productIdentifier;
        instance.Invoke(method, 1);
    }

    void purchaseSuccessful() { if (purchaseSuccessfulEvent != null) purchaseSuccessfulEvent(product); }
    void purchaseFailed() { if (purchaseFailedEvent != null) purchaseFailedEvent("The purchase of " + product + " was not paid: there is no store here."); }
    void restoreTransactionsFinished() { if (restoreTransactionsFinishedEvent != null) restoreTransactionsFinishedEvent(0); }
}
