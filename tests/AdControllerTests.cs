using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class AdControllerTests : GameTest
{
    [Fact]
    public void AWatchedVideoGrantsCoins()
    {
        Saved(highscore: 2);
        Play();
        AdController.instance.internalCurrencyCounter = 2;
        EndRound();
        Assert.True(CanvasManager.instance.videoAdButton.activeSelf);
        Run("click BonusButton");

        Assert.Contains("[ads] rewarded video shown to its end", Printed);
        Assert.Equal(GameState.CoinsGranted, GameManager.instance.gameState);
        Assert.Equal("15", Text("CoinsGrantedCurrency"));
        Assert.Equal(15, SaveController.instance.totalCoins);
        Run("down", "up");
        Assert.Equal(GameState.GameOver, GameManager.instance.gameState);
        Assert.Equal(30, SaveController.instance.totalCoins);
    }

    [Fact]
    public void WithoutAConnectionTheVideoIsNotShown()
    {
        Saved(highscore: 2);
        Play();
        AdController.instance.internalCurrencyCounter = 2;
        EndRound();
        Application.internetReachability = NetworkReachability.NotReachable;
        Run("click BonusButton");

        Assert.Contains("[alert] No Connection: Internet Connection Required [OK]", Printed);
        Assert.DoesNotContain("[ads] rewarded video shown", Printed);
        Assert.Equal(GameState.GameOver, GameManager.instance.gameState);
    }

    [Fact]
    public void InterstitialsFollowTheirIntervalUntilAdsAreRemoved()
    {
        Saved(highscore: 2, games: 1);
        Play();
        AdController.instance.internalInterstitialCounter = 3;
        EndRound();
        Run("wait 0.8");

        Assert.Contains("[ads] interstitial shown", Printed);
        Assert.Contains("[ads] banner shown at the bottom", Printed);
        Assert.Equal(0, AdController.instance.internalInterstitialCounter);
        Assert.Equal(2, Printed.Split("[ads] interstitial fetched").Length - 1);

        AdController.instance.removeAllAds();
        Assert.Contains("[ads] banner hidden", Printed);
        Assert.True(PlayerPrefs.GetBool("adsDisabled"));
        AdController.instance.internalInterstitialCounter = 10;
        Run("click ResetButton", "wait 0.1");
        EndRound();
        AdController.instance.showBanner();
        Run("wait 0.8");
        Assert.Equal(1, Printed.Split("[ads] interstitial shown").Length - 1);
        Assert.Equal(1, Printed.Split("[ads] banner shown").Length - 1);

        AdController.instance.showTestSuite();
        Assert.Contains("[ads] mediation test suite shown", Printed);

        AdController first = AdController.instance;
        new GameObject("AdController", typeof(AdController));
        Run("wait 0.1");
        Assert.Same(first, AdController.instance);
        Assert.Equal(1, Printed.Split("[ads] started").Length - 1);
    }
}
