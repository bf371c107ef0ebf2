/*
 * Covers the two shops reached from game over. In Locations a locked theme costs coins, is saved
 * as unlocked and is applied at once, while the free theme and bought themes are chosen without
 * cost. Applying a theme also swaps the terrain materials, the night filter and the stars, and for
 * Mars it moves the flag. In the coin shop each tier shows its coin value and a store price, a
 * purchase pays coins only when the store reports it paid, and Back returns to the screen the shop
 * was opened from.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class ShopTests : GameTest
{
    /// <summary>
    /// Each shop tile is a scene object named after its theme's enum name and holds a ShopHelper.
    /// </summary>
    static ShopHelper Tile(GameTheme theme) { return GameObject.Find(theme.ToString()).GetComponent<ShopHelper>(); }

    [Fact]
    public void ALockedThemeIsBoughtWithCoinsAndApplied()
    {
        Saved(highscore: 2, coins: 250);
        Play();
        EndRound();
        Run("click LocationsButton");
        Assert.Equal("100", Text("UrbanPriceText"));
        // 250 coins minus the Urban price of 100 leaves 150, and that total must already be
        // written to storage, not only held in memory.
        Run("click Urban");

        Assert.Equal(150, PlayerPrefs.GetInt("totalCoins"));
        Assert.True(SaveController.instance.LoadUnlock("Urban"));
        Assert.Equal(GameTheme.Urban, ThemeManager.instance.selectedTheme);
        Assert.Same(ThemeManager.instance.urbanTheme.layer1, GameObject.FindWithTag("TerrainLayer1").GetComponent<Renderer>().sharedMaterial);
        Assert.True(ThemeManager.instance.nightFilter.activeSelf);
        Assert.True(Tile(GameTheme.Urban).selected);
        Assert.Same(CanvasManager.instance.orangeButtonImage, Tile(GameTheme.Urban).GetComponent<Image>().sprite);

        // With 150 coins left, clicking Mars charges nothing and the game stays in the shop.
        Run("click Mars");
        Assert.Equal(GameState.Shop, GameManager.instance.gameState);
        Assert.Equal(150, SaveController.instance.totalCoins);
    }

    [Fact]
    public void TheFreeThemeAndBoughtThemesAreChosenWithoutCost()
    {
        Saved(highscore: 2, coins: 250);
        Play();
        EndRound();
        Run("click LocationsButton");
        Assert.True(Tile(GameTheme.Default).unlocked);
        Assert.False(Tile(GameTheme.Default).priceContainer.activeSelf);
        Assert.True(Tile(GameTheme.Egypt).priceContainer.activeSelf);
        Assert.False(Tile(GameTheme.Egypt).buttonChooseText.activeSelf);

        // Urban is bought for 100, then Default is chosen for free. The bought Urban tile then
        // shows its choose label, and Default has no night filter.
        Run("click Urban", "click Default");
        Assert.Equal(GameTheme.Default, ThemeManager.instance.selectedTheme);
        Assert.Equal(150, SaveController.instance.totalCoins);
        Assert.True(Tile(GameTheme.Urban).buttonChooseText.activeSelf);
        Assert.False(ThemeManager.instance.nightFilter.activeSelf);
    }

    [Fact]
    public void ReselectingTheThemeInLocationsDoesNothing()
    {
        Play();
        EndRound();
        Run("click LocationsButton");
        // The saved selection is changed directly. Choosing the theme already applied (Default)
        // must not write it back, so Jelly stays.
        SaveController.instance.selectedTheme = GameTheme.Jelly;
        ThemeManager.instance.SetGameTheme(GameTheme.Default);

        Assert.Equal(GameTheme.Jelly, SaveController.instance.selectedTheme);
    }

    [Fact]
    public void MarsShiftsTheFlagUntilAnotherThemeIsApplied()
    {
        Player.Load();
        GameObject flag = GameObject.FindWithTag("Flag");
        float x = flag.transform.position.x;
        ThemeManager.instance.SetGameTheme(GameTheme.Mars);
        // Positions are floats, so they are compared to four decimal places. Mars moves the flag
        // 0.3 to the right and sets its collider offset to 0.095.
        Assert.Equal(x + 0.3f, flag.transform.position.x, 4);
        Assert.Equal(0.095f, flag.GetComponent<Collider2D>().offset.x, 4);
        Assert.True(ThemeManager.instance.stars.activeSelf);

        ThemeManager.instance.SetGameTheme(GameTheme.Urban);
        // Applying another theme restores the original position and an offset of 0.2, turns the
        // stars off and leaves the flag's first child active.
        Assert.Equal(x, flag.transform.position.x, 4);
        Assert.Equal(0.2f, flag.GetComponent<Collider2D>().offset.x, 4);
        Assert.False(ThemeManager.instance.stars.activeSelf);
        Assert.True(flag.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void TheCoinShopSellsThroughTheStoreAndBackReturnsWhereItCameFrom()
    {
        Saved(highscore: 2, coins: 10);
        Play();
        EndRound();
        Run("click ShopButton");
        Assert.Equal(GameState.Shop, GameManager.instance.gameState);
        Assert.Equal("100", Text("Tier1Value"));
        // No product is registered in the store here, so the tier shows its built-in price, and
        // its value text sits at x -25.
        Assert.Equal("$0.99", Text("Tier1PriceText"));
        Assert.Equal(-25f, GameObject.Find("Tier1Value").GetComponent<RectTransform>().anchoredPosition.x);

        Run("click Tier1");
        // IAP.purchasesPaid is false, so the store reports the purchase as unpaid and coins stay
        // at 10.
        Assert.Contains("[store] purchase of coins_tier1 not paid", Printed);
        Assert.Equal(10, SaveController.instance.totalCoins);
        Run("click BackButton");
        Assert.Equal(GameState.GameOver, GameManager.instance.gameState);

        // Opened from Locations, the shop's Back button returns to Locations rather than to game
        // over.
        Run("click LocationsButton", "click ShopButton", "click BackButton");
        Assert.Equal(GameState.Locations, GameManager.instance.gameState);
    }

    [Fact]
    public void APaidPurchaseGivesTheTiersCoinsAtTheStoresPrice()
    {
        IAP.storeProducts.Add(new IAPProduct { productId = "coins_tier2", price = "$2.49" });
        IAP.purchasesPaid = true;
        Saved(highscore: 2, coins: 10);
        Play();
        EndRound();
        Run("click ShopButton");
        // The registered store product's price replaces the tier's built-in price.
        Assert.Equal("$2.49", Text("Tier2PriceText"));
        Run("click Tier2");

        // Tier 2 gives 300 coins: the 10 saved plus 300 makes 310, both in memory and in storage.
        Assert.Equal(310, SaveController.instance.totalCoins);
        Assert.Equal(310, PlayerPrefs.GetInt("totalCoins"));
    }
}
