// Stands in for the Google Play in-app billing plugin (Prime31 GoogleIAB and its GoogleIABManager
// events). It knows the products on sale and their prices, answers a purchase and lists what this
// player owns. It answers unpaid: every purchase fails and nothing is owned. Only a test's own call
// (TestAnswerPaid(true)) makes it take payment; nothing else sets that.
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Prime31
{
	public class GoogleSkuInfo
	{
		public string productId;
		public string price;
	}

	public class GooglePurchase
	{
		public string productId;
	}

	public static class GoogleIAB
	{
		static readonly Dictionary<string, string> s_Prices = new Dictionary<string, string>
		{
			{ "SP3M", "$0.99" },
			{ "SP4M", "$1.99" },
		};
		static bool s_bAnswerPaid;
		static readonly List<string> s_Owned = new List<string>();

		// Paid or not; either way this player starts owning nothing.
		public static void TestAnswerPaid(bool paid)
		{
			s_bAnswerPaid = paid;
			s_Owned.Clear();
		}

		public static void queryInventory(string[] skus)
		{
			List<GoogleSkuInfo> skuInfos = skus.Where(s_Prices.ContainsKey).Select(s => new GoogleSkuInfo { productId = s, price = s_Prices[s] }).ToList();
			List<GooglePurchase> purchases = s_Owned.Where(skus.Contains).Select(s => new GooglePurchase { productId = s }).ToList();
			Engine.Print("billing: queryInventory " + string.Join(",", skus) + " -> owned: " + string.Join(",", s_Owned));
			GoogleIABManager.RaiseQueryInventorySucceeded(purchases, skuInfos);
		}

		public static void purchaseProduct(string sku)
		{
			if (!s_bAnswerPaid)
			{
				Engine.Print("billing: purchaseProduct " + sku + " -> unpaid");
				GoogleIABManager.RaisePurchaseFailed("Payment declined", 1);
				return;
			}
			if (!s_Owned.Contains(sku))
				s_Owned.Add(sku);
			Engine.Print("billing: purchaseProduct " + sku + " -> paid");
			GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase { productId = sku });
		}
	}

	public static class GoogleIABManager
	{
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;

		internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }

		internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }

		internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
	}
}
