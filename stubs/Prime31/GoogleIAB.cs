// Stands in for the Prime31 Google in-app billing plug-in (GoogleIAB, GoogleIABManager,
// GooglePurchase, GoogleSkuInfo). Not the real SDK and nothing is ever paid: a purchase fails unless
// a test's own call to MarkPaidForTest paid for that product first. Answers come on the next
// ServiceStandIns.Pump(), as the store's do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}

public static class GoogleIAB
{
	// Setting: the price the store lists for a product; products not in it list at "$0.99".
	public static Dictionary<string, string> Prices;

	static bool initialised;
	static HashSet<string> paid;
	static HashSet<string> owned;

	static GoogleIAB()
	{
		Reset();
	}

	/// <summary>
	/// Default settings, not initialised, nothing paid or owned.
	/// </summary>
	public static void Reset()
	{
		Prices = new Dictionary<string, string>();
		initialised = false;
		paid = new HashSet<string>();
		owned = new HashSet<string>();
	}

	/// <summary>
	/// Test hook: pays for one purchase of the product, as a test's own buyer would. No option or
	/// setting calls it.
	/// </summary>
	public static void MarkPaidForTest(string sku)
	{
		paid.Add(sku);
	}

	public static void init(string publicKey)
	{
		initialised = true;
	}

	/// <summary>
	/// Answers the products asked for, and the purchases owned but not yet consumed.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		if(!initialised)
		{
			ServiceStandIns.Later(() => GoogleIABManager.OnQueryInventoryFailed("Billing service is not set up."));
			return;
		}
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach(string sku in owned)
		{
			purchases.Add(new GooglePurchase { productId = sku });
		}
		List<GoogleSkuInfo> products = new List<GoogleSkuInfo>();
		foreach(string sku in skus)
		{
			string price;
			if(!Prices.TryGetValue(sku, out price))
			{
				price = "$0.99";
			}
			products.Add(new GoogleSkuInfo { productId = sku, price = price });
		}
		ServiceStandIns.Later(() => GoogleIABManager.OnQueryInventorySucceeded(purchases, products));
	}

	public static void purchaseProduct(string sku)
	{
		string error = null;
		if(!initialised)
		{
			error = "Billing service is not set up.";
		}
		else if(owned.Contains(sku))
		{
			error = "Item already owned: " + sku;
		}
		else if(!paid.Remove(sku))
		{
			error = "Purchase of " + sku + " was not paid.";
		}
		if(error != null)
		{
			ServiceStandIns.Later(() => GoogleIABManager.OnPurchaseFailed(error));
			return;
		}
		owned.Add(sku);
		GooglePurchase purchase = new GooglePurchase { productId = sku };
		ServiceStandIns.Later(() => GoogleIABManager.OnPurchaseSucceeded(purchase));
	}

	public static void consumeProduct(string sku)
	{
		if(!owned.Remove(sku))
		{
			Debug.Log("Google billing: " + sku + " is not owned, nothing to consume");
		}
	}
}

public static class GoogleIABManager
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;

	internal static void OnPurchaseSucceeded(GooglePurchase purchase)
	{
		if(purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(purchase);
		}
	}

	internal static void OnPurchaseFailed(string error)
	{
		if(purchaseFailedEvent != null)
		{
			purchaseFailedEvent(error);
		}
	}

	internal static void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if(queryInventorySucceededEvent != null)
		{
			queryInventorySucceededEvent(purchases, skus);
		}
	}

	internal static void OnQueryInventoryFailed(string error)
	{
		if(queryInventoryFailedEvent != null)
		{
			queryInventoryFailedEvent(error);
		}
	}
}
