// Stand-in for the Google Play billing plug-in. It lists the products it is asked for and answers every purchase
// unpaid: nothing is ever bought here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GoogleSkuInfo
{
    public string productId;
    public string title;
    public string price;
    public string description;
}

public class GooglePurchase
{
    public string productId;
}

public static class GoogleIABManager
{
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
    }
}

public static class GoogleIAB
{
    public static void init(string publicKey) { Debug.Log("[GoogleIAB] init"); }

    /// <summary>Lists the products asked for, with no purchases.</summary>
    public static void queryInventory(string[] skus)
    {
        Debug.Log("[GoogleIAB] queryInventory " + string.Join(",", skus));
        GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(), skus.Select(s => new GoogleSkuInfo { productId = s, title = s }).ToList());
    }

    public static void purchaseProduct(string sku) { Debug.Log("[GoogleIAB] purchaseProduct " + sku + ": not paid"); }
}
