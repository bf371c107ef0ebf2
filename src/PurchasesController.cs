using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Coin packs sold in the shop. Tier N sells currencyTierN coins under entry N-1 of
/// purchaseIdentifiersAndroid; a paid purchase gives the coins through AdController.
/// </summary>
public class PurchasesController : MonoBehaviour
{

    public static PurchasesController instance;

    public int currencyTier1;
    public int currencyTier2;
    public int currencyTier3;
    public int currencyTier4;
    public string[] purchaseIdentifiersAndroid;

    private List<IAPProduct> products = new List<IAPProduct>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // The store's products, so the shop can show their prices.
        IAP.requestProductData(purchaseIdentifiersAndroid, delegate (List<IAPProduct> storeProducts)
        {
            products = storeProducts;
        });
    }

    /// <summary>
    /// Null when the store does not sell that product.
    /// </summary>
    public IAPProduct productForId(string productId)
    {
        return products.Find(product => product.productId == productId);
    }

    public void purchaseCurrency(int tier)
    {
        int[] currency = { currencyTier1, currencyTier2, currencyTier3, currencyTier4 };

        IAP.purchaseConsumableProduct(purchaseIdentifiersAndroid[tier - 1], delegate (bool paid, string error)
        {
            if (paid)
            {
                AdController.instance.giveCurrency(currency[tier - 1]);
            }
            else
            {
                Debug.Log("Purchase failed: " + error);
            }
        });
    }
}
