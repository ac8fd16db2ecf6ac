// Stand-in for the Amazon in-app purchasing plugin (AmazonIAP, AmazonIAPManager, AmazonItem, AmazonReceipt).
// There is no billing service here, so it answers unpaid: a purchase raises purchaseFailedEvent with
// "no billing service"; no item data, receipt or success event is ever raised.
#pragma warning disable 67
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AmazonIAP
{
	public static void initiatePurchaseRequest(string sku)
	{
		Debug.Log("[AmazonIAP] initiatePurchaseRequest(" + sku + "): no billing service");
		AmazonIAPManager.Fail();
	}
}

public static class AmazonIAPManager
{
	public static event Action<List<string>, List<AmazonItem>> itemDataRequestFinishedEvent;
	public static event Action itemDataRequestFailedEvent;
	public static event Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<List<string>, List<AmazonReceipt>> purchaseUpdatesRequestSuccessfulEvent;

	internal static void Fail() { purchaseFailedEvent?.Invoke("no billing service"); }
}

public class AmazonItem { public string sku; }

public class AmazonReceipt { public string sku; }
