// Stand-in for the Google Play in-app billing plugin (IABAndroid, IABAndroidManager). There is no billing
// service here, so it answers unpaid: a second after a purchase the manager object raises
// purchaseFailedEvent, after a restore transactionRestoreFailedEvent, as the service's answer would
// arrive; the succeeded, signature-verified and restored events are never raised.
#pragma warning disable 67
using System;
using System.Collections;
using UnityEngine;

public static class IABAndroid
{
	public static void purchaseProduct(string productId)
	{
		Debug.Log("[IABAndroid] purchaseProduct(" + productId + "): no billing service");
		IABAndroidManager.Answer("purchaseFailed", productId);
	}

	public static void restoreTransactions()
	{
		Debug.Log("[IABAndroid] restoreTransactions(): no billing service");
		IABAndroidManager.Answer("restoreTransactionsFailed", null);
	}
}

public class IABAndroidManager : MonoBehaviour
{
	public static event Action<string, string> purchaseSucceededEvent;
	public static event Action<string, string> purchaseFailedEvent;
	public static event Action<string, string> purchaseCancelledEvent;
	public static event Action<Hashtable> purchaseSignatureVerifiedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	static string s_ProductId;

	internal static void Answer(string message, string productId)
	{
		GameObject go = GameObject.Find("IABAndroidManager");
		if (go == null)
		{
			go = new GameObject("IABAndroidManager", typeof(IABAndroidManager));
			DontDestroyOnLoad(go);
		}
		s_ProductId = productId;
		go.GetComponent<IABAndroidManager>().Invoke(message, 1f);
	}

	void purchaseFailed() { if (purchaseFailedEvent != null) purchaseFailedEvent(s_ProductId, "no billing service"); }
	void restoreTransactionsFailed() { if (transactionRestoreFailedEvent != null) transactionRestoreFailedEvent("no billing service"); }
}
