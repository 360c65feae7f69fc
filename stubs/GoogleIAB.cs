// Stand-in for the Google Play billing plug-in (GoogleIAB): a plain billing service that answers
// unpaid. purchaseProduct fails through purchaseFailedEvent; only a test's own call to
// GoogleIABManager.PurchaseSucceeded makes a purchase; consumeProduct succeeds for a product bought.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIAB
{
	public static void purchaseProduct(string productId)
	{
		Engine.Print("billing", "purchase " + productId);
		Engine.Later(0.5f, () => GoogleIABManager.Failed(productId + ": payment not completed"));
	}

	public static void consumeProduct(string productId)
	{
		Engine.Print("billing", "consume " + productId);
		GoogleIABManager.Consume(productId);
	}
}

public static class GoogleIABManager
{
	static HashSet<string> bought = new HashSet<string>();

	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

	internal static void Failed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}

	/// <summary>
	/// A paid purchase, as the store would report it; only tests call this.
	/// </summary>
	public static void PurchaseSucceeded(string productId)
	{
		bought.Add(productId);
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = productId });
	}

	internal static void Consume(string productId)
	{
		if (!bought.Remove(productId))
		{
			if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(productId + " is not owned");
		}
		else if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(new GooglePurchase { productId = productId });
	}

	internal static void Clear()
	{
		bought.Clear();
		purchaseFailedEvent = null;
		purchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
	}
}
