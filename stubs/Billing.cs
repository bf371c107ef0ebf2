// Stand-in for the in-app billing plug-in (an app-store service). The store sells nothing and every purchase
// answers unpaid, unless a test's own call adds a product or marks purchases paid. Prints "[store] ...".
using System;
using System.Collections.Generic;
using System.Linq;

public class IAPProduct
{
    public string productId;
    public string price;
}

public static class IAP
{
    public static readonly List<IAPProduct> storeProducts = new List<IAPProduct>();
    public static bool purchasesPaid;

    /// <summary>Answers with the store's products among those asked for.</summary>
    public static void requestProductData(string[] productIdentifiers, Action<List<IAPProduct>> completionHandler)
    {
        List<IAPProduct> products = storeProducts.Where(p => productIdentifiers.Contains(p.productId)).ToList();
        Console.WriteLine("[store] " + products.Count + " of " + productIdentifiers.Length + " products found");
        completionHandler(products);
    }

    /// <summary>Answers whether the purchase was paid, and the error when not.</summary>
    public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        bool paid = purchasesPaid && storeProducts.Any(p => p.productId == productId);
        Console.WriteLine("[store] purchase of " + productId + (paid ? " paid" : " not paid"));
        completionHandler(paid, paid ? null : "purchase not paid");
    }
}
