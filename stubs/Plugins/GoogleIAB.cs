// Stand-in for the in-app billing plug-in (GoogleIAB, the events of GoogleIABManager, purchases,
// sku details and Prime31.Utils). Billing answers unpaid: a purchase fails and the inventory holds
// nothing owned. Only a test's own call of markOwnedForTest makes a product owned.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
}

public class GoogleSkuInfo { }

public static class GoogleIABManager
{
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;

    internal static void Purchased(GooglePurchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
    internal static void PurchaseFailed(string error, int code) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, code); }
    internal static void Inventory(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
    }
}

public static class GoogleIAB
{
    static string[] owned = new string[0];

    /// <summary>The key billing was started with, and the products the inventory was last asked for.</summary>
    public static string publicKey;
    public static string[] queried;

    public static void init(string key) { publicKey = key; }

    public static void purchaseProduct(string sku)
    {
        if (owned.Contains(sku)) GoogleIABManager.Purchased(new GooglePurchase { productId = sku });
        else GoogleIABManager.PurchaseFailed("Not paid: " + sku, 1);
    }

    public static void queryInventory(string[] skus)
    {
        queried = skus;
        GoogleIABManager.Inventory(skus.Where(owned.Contains).Select(s => new GooglePurchase { productId = s }).ToList(),
            skus.Select(s => new GoogleSkuInfo()).ToList());
    }

    /// <summary>Test side only: marks a product as paid for.</summary>
    public static void markOwnedForTest(string sku) { owned = owned.Concat(new[] { sku }).ToArray(); }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(string.Join(", ", ((IEnumerable)obj).Cast<object>().Select(o => o.GetType().Name)));
        }
    }
}
