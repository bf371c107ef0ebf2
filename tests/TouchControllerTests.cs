/*
 * Checks how taps and touches drive the game. The first tap of a new player opens the tutorial,
 * touches in the bottom band are ignored, and the free gift screen grants its reward only once
 * through taps.
 */
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class TouchControllerTests : GameTest
{
    [Fact]
    public void AFirstTapBelowHighscore2OpensTheTutorialWithoutCountingAGame()
    {
        Player.Load();
        Run("down", "up");

        Assert.Equal(GameState.Tutorial, GameManager.instance.gameState);
        // Opening the tutorial does not count as a played game.
        Assert.Equal(0, SaveController.instance.totalGames);
    }

    [Fact]
    public void TouchesOnTheBottom50PixelsAreIgnored()
    {
        Play();
        // A touch at y 50 falls in the ignored band, so one frame leaves firstTap false. At y 51
        // the same touch counts.
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(960f, 50f) } };
        Engine.RunFrame(Player.frame);
        Assert.False(BallController.instance.firstTap);

        Input.touches[0].position = new Vector2(960f, 51f);
        Engine.RunFrame(Player.frame);
        Assert.True(BallController.instance.firstTap);
    }

    [Fact]
    public void TheFreeGiftGivesARewardBelowTheMaximumOnce()
    {
        Saved(highscore: 2);
        Play();
        AdController.instance.internalGiftCounter = 1;
        // With a minimum of 20 and a maximum of 21, the reward can only be 20, since the maximum
        // is never reached.
        AdController.instance.giftRewardMin = 20;
        AdController.instance.giftRewardMax = 21;
        EndRound();
        Run("click FreeGiftButton");
        Assert.Equal(GameState.FreeGift, GameManager.instance.gameState);
        Assert.True(GameManager.instance.freeGiftScreen.activeSelf);

        // Two taps grant the gift. The later tap, after a second, returns to game over without
        // granting again, so coins stay at 20.
        Run("down", "up", "down", "up");
        Assert.Equal(20, PlayerPrefs.GetInt("totalCoins"));
        Assert.Equal("20", Text("CoinsGrantedCurrency"));
        Run("wait 1", "down", "up");
        Assert.Equal(GameState.GameOver, GameManager.instance.gameState);
        Assert.Equal(20, SaveController.instance.totalCoins);
        Assert.False(GameManager.instance.coinsGranted.activeSelf);
    }
}
