/*
 * Backs one coin-pack entry in the shop. Awake picks the pack's coin amount and product identifier
 * from PurchasesController based on coinsTierType, and sets Arial fonts for Arabic. RefreshPrice
 * fills in the store price once a product is available. ContainerClicked starts the purchase for
 * the same tier. ParseCost can instead read the coin value back from the displayed text.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class ShopCoinsHelper : MonoBehaviour {

    public CoinsTierType coinsTierType;
	public int coinValue;
	public Text valueText;
	public Text priceText;
    public string myProductId;

	// Use this for initialization
	void Awake () {

        if (Application.systemLanguage == SystemLanguage.Arabic)
        {
            valueText.font = CanvasManager.instance.arialFont;
            priceText.font = CanvasManager.instance.arialFont;
        }

        // Tier1 to Tier4 map to identifier indexes 0 to 3. The Android identifier list is used
        // regardless of platform. A tier value outside these four leaves the value and product id
        // unset.
        if (coinsTierType == CoinsTierType.Tier1)
        {
            SwitchValue(PurchasesController.instance.currencyTier1);
            myProductId = PurchasesController.instance.purchaseIdentifiersAndroid[0];
        }

        else if (coinsTierType == CoinsTierType.Tier2)
        {
            SwitchValue(PurchasesController.instance.currencyTier2);
            myProductId = PurchasesController.instance.purchaseIdentifiersAndroid[1];
        }

        else if (coinsTierType == CoinsTierType.Tier3)
        {
            SwitchValue(PurchasesController.instance.currencyTier3);
            myProductId = PurchasesController.instance.purchaseIdentifiersAndroid[2];
        }

        else if (coinsTierType == CoinsTierType.Tier4)
        {
            SwitchValue(PurchasesController.instance.currencyTier4);
            myProductId = PurchasesController.instance.purchaseIdentifiersAndroid[3];
        }
    }

    public void RefreshPrice()
    {
        // If no product is returned for the id, the price text keeps its current content.
        IAPProduct product = PurchasesController.instance.productForId(myProductId);
        if (product != null)
        {
            priceText.text = product.price;
        }
    }

    void SwitchValue(int newCoinValue)
    {
        Debug.Log("SwitchValue: " + newCoinValue);
		coinValue = newCoinValue;
		valueText.text = coinValue + "";
    }


	/// <summary>
	/// Keeps only digits, so "1 000 coins" becomes 1000. On a failed parse TryParse sets coinValue
	/// to 0 and an error is logged.
	/// </summary>
	void ParseCost () {

		string withoutSpaces = valueText.text.Replace(" ", string.Empty);
        string outputString = Regex.Replace(withoutSpaces, "[^0-9]", string.Empty);

        if (int.TryParse (outputString, out coinValue)) {
		} else {
			Debug.Log("ERROR PARSING " + coinsTierType);
		}
	}

	public void ContainerClicked() {
		SoundManager.instance.PlaySingle (SoundManager.instance.buttonClickSound);

        // Purchases are requested by tier number 1 to 4, while Awake uses 0-based identifier
        // indexes.
        if (coinsTierType == CoinsTierType.Tier1)
        {
            PurchasesController.instance.purchaseCurrency(1);
        }
        else if (coinsTierType == CoinsTierType.Tier2)
        {
            PurchasesController.instance.purchaseCurrency(2);
        }
        else if (coinsTierType == CoinsTierType.Tier3)
        {
            PurchasesController.instance.purchaseCurrency(3);
        }
        else if (coinsTierType == CoinsTierType.Tier4)
        {
            PurchasesController.instance.purchaseCurrency(4);
        }

    }
}
