using System.Collections.Generic;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class GameManagerTests : GameTest
{
    [Fact]
    public void ATapOnTheStartScreenCountsAndSavesAGame()
    {
        Saved(highscore: 2, games: 3);
        Player.Load();
        Run("down", "up");

        Assert.Equal(GameState.Gameplay, GameManager.instance.gameState);
        Assert.Equal(4, PlayerPrefs.GetInt("totalGames"));
        Assert.True(GameManager.instance.ball != null);
    }

    [Fact]
    public void TheFlagCompletesTheCourseAndTheNextOneFollows()
    {
        Play();
        GameObject first = GameManager.instance.currentCourse;
        Vector3 rightJoint = first.GetComponent<CourseHelper>().GetRightJoint();
        Run("hit Flag");

        Assert.Equal(1, GameManager.instance.counter);
        Assert.Equal("+5", Text("PointsText"));
        Assert.Equal(5, GameManager.instance.gatheredCoins);
        Assert.True(GameManager.instance.announcement2.activeSelf);
        Run("wait 2.1");
        CourseHelper next = GameManager.instance.currentCourse.GetComponent<CourseHelper>();
        Assert.Equal(2, GameManager.instance.score);
        Assert.Equal(2, PlayerPrefs.GetInt("highscore"));
        Assert.Equal(5, SaveController.instance.totalCoins);
        Assert.Equal(18f, next.transform.position.x);
        Assert.Equal(rightJoint.y, next.GetLeftJoint().y, 4);
        Run("wait 2.5");
        Assert.Equal(18f, Camera.main.transform.position.x, 1);
        Assert.Equal(next.GetSpawnPoint().x, GameManager.instance.ball.transform.position.x, 4);
        Assert.True(first == null);
    }

    [Fact]
    public void APickedCoinIsBankedAtTheNextCourse()
    {
        Play();
        Coin coin = GameObject.FindWithTag("Coin").GetComponent<Coin>();
        Run("enter Coin");

        Assert.Equal(coin.value, GameManager.instance.gatheredCoins);
        Assert.True(coin == null);
        Assert.True(Played(coin.value == 1 ? SoundManager.instance.smallCoinCollectedSound : SoundManager.instance.bigCoinCollectedSound));
        Run("hit Flag", "wait 2.1");
        Assert.Equal(coin.value + 5, SaveController.instance.totalCoins);
    }

    [Fact]
    public void WhenTheTimeIsUpTheRoundEnds()
    {
        Play();
        Run("wait 4.5");
        Assert.True(CanvasManager.instance.shakeIntensity > 0);
        Assert.Same(SoundManager.instance.timeTickingSound, SoundManager.instance.musicSource.clip);

        Run("wait 1.6");
        Assert.True(GameManager.instance.announcement4.activeSelf);
        Assert.True(GameManager.instance.ball == null);
        Run("wait 1.3");
        Assert.Equal(GameState.GameOver, GameManager.instance.gameState);
    }

    [Fact]
    public void TheGameOverScreenShowsTheRoundAndItsOffer()
    {
        Saved(highscore: 2, coins: 150);
        Play();
        EndRound();
        Run("wait 0.3");

        Assert.Equal(1, AdController.instance.internalInterstitialCounter);
        Assert.Contains("[analytics] gameOver points=1 coins=0", Printed);
        Assert.DoesNotContain("[ads] banner shown", Printed);
        Assert.Equal("Level 1", Text("GameOverScoreText"));
        Assert.Equal("2", Text("HighScoreText"));
        Assert.True(CanvasManager.instance.newLocationAvailable.activeSelf);
        Assert.False(CanvasManager.instance.videoAdButton.activeSelf);
        Assert.False(CanvasManager.instance.freeGiftButton.activeSelf);
        Assert.Contains("[games] score 1 submitted to leaderboard_best_level", Printed);

        Run("click ResetButton", "wait 0.1");
        EndRound();
        Assert.Contains("[ads] banner shown at the bottom", Printed);
    }

    [Fact]
    public void PlayAgainStartsANewRunFromTheFirstCourse()
    {
        Play();
        Run("hit Flag", "wait 4.6");
        EndRound();
        Run("click ResetButton");

        Assert.Equal(GameState.Gameplay, GameManager.instance.gameState);
        Assert.Equal(1, GameManager.instance.score);
        Assert.Equal(0, GameManager.instance.counter);
        Assert.Equal("FirstCourse(Clone)", GameManager.instance.currentCourse.name);
        Assert.Equal(0f, GameManager.instance.currentCourse.transform.position.x);
        Assert.Equal(0f, Camera.main.transform.position.x);
    }

    [Fact]
    public void TheTutorialShootsByItselfAndReplaysTheCourse()
    {
        Play();
        Run("click TutorialButton");
        Assert.Equal(GameState.Tutorial, GameManager.instance.gameState);
        Assert.Equal(0, SaveController.instance.totalGames);

        for (int i = 0; i < 600 && !(BallController.instance != null && BallController.instance.ballHitted); i++) Engine.RunFrame(Player.frame);
        Assert.Equal(50f, BallController.instance.currentAngle);
        Assert.Equal(8f, BallController.instance.currentStrength);

        Run("hit Flag", "wait 2.1");
        Assert.Equal(GameState.Tutorial, GameManager.instance.gameState);
        Assert.Equal(0, GameManager.instance.counter);
        Assert.False(BallController.instance.ballHitted);

        Run("click ExitTutorialButton");
        Assert.Equal(GameState.Gameplay, GameManager.instance.gameState);
        Assert.Equal(1, SaveController.instance.totalGames);
    }

    [Fact]
    public void ReviveReplaysTheCourseAndKeepsTheRun()
    {
        Play();
        GameObject flag = GameObject.FindWithTag("Flag");
        GameObject coin = GameObject.FindWithTag("Coin");
        GameManager.instance.wind = 2;
        GameManager.instance.gatheredCoins = 3;
        Run("wait 1");
        GameManager.instance.Revive();

        Assert.Equal(GameManager.instance.timerMax, GameManager.instance.timer);
        Run("wait 0.1");
        Assert.True(flag == null);
        Assert.True(coin == null);
        Assert.NotNull(GameObject.FindWithTag("Flag"));
        Assert.NotNull(GameObject.FindWithTag("Coin"));
        Assert.Equal(1, GameManager.instance.score);
        Assert.Equal(2, GameManager.instance.wind);
        Assert.Equal(3, GameManager.instance.gatheredCoins);
    }

    [Fact]
    public void TheScoreIsCappedAt999()
    {
        Play();
        GameManager.instance.score = 999;
        Run("hit Flag", "wait 2.1");

        Assert.Equal(999, GameManager.instance.score);
        Assert.Equal(999, SaveController.instance.highscore);
    }

    [Fact]
    public void CoinsAreNotBankedWhenTheResetWasUsed()
    {
        Play();
        GameManager.instance.resetUsed = true;
        Run("hit Flag", "wait 2.1");

        Assert.Equal(0, SaveController.instance.totalCoins);
        Assert.Equal(0, GameManager.instance.gatheredCoins);
        Assert.False(GameManager.instance.resetUsed);
    }

    [Fact]
    public void WindIsAWholeNumberFromMinus3To3()
    {
        Play();
        Assert.Equal(0f, GameManager.instance.wind);
        GameManager.instance.counter = 1;
        HashSet<float> winds = new HashSet<float>();
        for (int i = 0; i < 30; i++)
        {
            GameManager.instance.GameSetup();
            winds.Add(GameManager.instance.wind);
            Engine.RunFrame(Player.frame);
        }

        Assert.All(winds, wind => Assert.Equal((int)wind, wind));
        Assert.All(winds, wind => Assert.InRange(wind, -3f, 3f));
        Assert.Contains(winds, wind => wind != 0);
    }

    [Fact]
    public void MarsAndJellyChangeTheTimerAndMarsTheForceAndWind()
    {
        Saved(highscore: 0, theme: GameTheme.Mars);
        Player.Load();
        GameManager.instance.counter = 1;
        GameManager.instance.GameSetup();
        Assert.Equal(8f, GameManager.instance.timerMax);
        Assert.Equal(0.75f, GameManager.instance.modifiedForce);
        Assert.Equal(0f, GameManager.instance.wind);

        Saved(highscore: 0, theme: GameTheme.Jelly);
        Player.Load();
        Assert.Equal(7f, GameManager.instance.timerMax);
        Assert.Equal(1f, GameManager.instance.modifiedForce);
    }

    [Fact]
    public void TheReviewOfferComesBeforeEveryOther()
    {
        Saved(highscore: 2, games: 4);
        Play();
        AdController.instance.internalCurrencyCounter = 5;
        AdController.instance.internalInterstitialCounter = 5;
        AdController.instance.internalGiftCounter = 5;
        EndRound();
        Run("wait 0.5");

        Assert.Contains("[alert] Rate us", Printed);
        Assert.False(CanvasManager.instance.videoAdButton.activeSelf);
        Assert.False(CanvasManager.instance.freeGiftButton.activeSelf);
        Assert.DoesNotContain("[ads] interstitial shown", Printed);
    }

    [Fact]
    public void ADueVideoWithoutAReadyAdTakesTheOfferTurn()
    {
        Play();
        AdController.instance.showIncentivizedVideo(false);
        AdController.instance.internalCurrencyCounter = 5;
        AdController.instance.internalInterstitialCounter = 5;
        AdController.instance.internalGiftCounter = 5;
        EndRound();
        Run("wait 0.5");

        Assert.False(CanvasManager.instance.videoAdButton.activeSelf);
        Assert.False(CanvasManager.instance.freeGiftButton.activeSelf);
        Assert.DoesNotContain("[ads] interstitial shown", Printed);
        Assert.Equal(0, AdController.instance.internalCurrencyCounter);
    }
}
