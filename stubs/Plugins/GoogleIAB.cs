// Stand-in for the Google Play in-app billing plugin (IABAndroid, IABAndroidManager). There is no billing
// service here, so it answers unpaid: a purchase raises purchaseFailedEvent and a restore raises
// transactionRestoreFailedEvent, at once; the succeeded, signature-verified and restored events are never raised.
#pragma warning disable 67
using System;
using System.Collections;
using UnityEngine;

public static class IABAndroid
{
	public static void purchaseProduct(string productId)
	{
		Debug.Log("[IABAndroid] purchaseProduct(" + productId + "): no billing service");
		IABAndroidManager.Fail(productId);
	}

	public static void restoreTransactions()
	{
		Debug.Log("[IABAndroid] restoreTransactions(): no billing service");
		IABAndroidManager.RestoreFail();
	}
}

public static class IABAndroidManager
{
	public static event Action<string, string> purchaseSucceededEvent;
	public static event Action<string, string> purchaseFailedEvent;
	public static event Action<string, string> purchaseCancelledEvent;
	public static event Action<Hashtable> purchaseSignatureVerifiedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	internal static void Fail(string productId) { purchaseFailedEvent?.Invoke(productId, "no billing service"); }
	internal static void RestoreFail() { transactionRestoreFailedEvent?.Invoke("no billing service"); }
}
