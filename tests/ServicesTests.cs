/*
 * Exercises the outside services after a round ends: sharing, the review alert, and the
 * leaderboard and achievement reports. Each is judged by the lines the services print to the
 * captured console.
 */
using System.IO;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class ServicesTests : GameTest
{
    [Fact]
    public void ShareCapturesTheScreenThenOpensTheShareSheet()
    {
        Play();
        EndRound();
        // Sharing first swaps the game-over canvas for the gameplay canvas so the capture shows
        // the course. A second later the PNG is in the persistent data path, the share text naming
        // level 1 and the image path has been printed, and game over is shown again.
        Run("click ShareButton");
        Assert.False(CanvasManager.instance.gameOverCanvas.activeSelf);
        Assert.True(CanvasManager.instance.gameplayCanvas.activeSelf);
        Run("wait 1");

        string image = Path.Combine(Application.persistentDataPath, "screenshot.png");
        Assert.True(File.Exists(image));
        Assert.Contains("| golf | OMG! I reached Level 1 in #golf ! Can you beat my score? https://play.google.com/store/apps/details?id=local.golf | " + image, Printed);
        Assert.True(CanvasManager.instance.gameOverCanvas.activeSelf);
    }

    [Fact]
    public void TheReviewAlertAnsweredYesOpensTheStorePage()
    {
        // With highscore 2 the tutorial is skipped, and with four saved games the review alert
        // appears half a second after the round ends.
        Saved(highscore: 2, games: 4);
        Play();
        EndRound();
        Run("wait 0.5");
        Assert.Contains("[alert] Rate us: Like the game? Leave a review :) [Yes] [Cancel]", Printed);
        Run("alert Yes");

        Assert.True(ReviewController.instance.reviewMade);
        Assert.True(PlayerPrefs.GetBool(SaveController.reviewKey));
        Assert.Contains("[store] review page opened", Printed);
    }

    [Fact]
    public void TheReviewIsAskedOnMultiplesUntilAnswered()
    {
        Saved(highscore: 2, games: 4);
        Play();
        EndRound();
        // After Cancel the review key is still stored as true. checkReviewCondition then returns
        // false at 10 games and at 12 games, even once reviewMade is cleared.
        Run("wait 0.5", "alert Cancel");
        Assert.True(PlayerPrefs.GetBool(SaveController.reviewKey));
        Assert.DoesNotContain("[store] review page opened", Printed);

        SaveController.instance.totalGames = 10;
        Assert.False(ReviewController.instance.checkReviewCondition());
        ReviewController.instance.reviewMade = false;
        SaveController.instance.totalGames = 12;
        Assert.False(ReviewController.instance.checkReviewCondition());
    }

    [Fact]
    public void ScoreAndAchievementsAreSubmittedAndShown()
    {
        Play();
        EndRound();
        // One finished round scores 1, so the score submission and achievement_1 progress are
        // printed before the two buttons print their views.
        Run("wait 0.3", "click LeaderboardButton", "click AchievementsButton");

        Assert.Contains("[games] score 1 submitted to leaderboard_best_level", Printed);
        Assert.Contains("[games] achievement achievement_1 at", Printed);
        Assert.Contains("[games] leaderboard leaderboard_best_level: best", Printed);
        Assert.Contains("[games] achievements: achievement_1", Printed);
    }

    [Fact]
    public void ScoreAchievementsUnlockAtTheirScoreThresholds()
    {
        Player.Load();
        // With 100 as the first argument, achievement_4 unlocks and achievement_5 does not, which
        // marks the threshold between them.
        GameServicesController.instance.submitAchievements(100, 0, 1);

        Assert.Contains("[games] achievement achievement_4 unlocked", Printed);
        Assert.DoesNotContain("[games] achievement achievement_5 unlocked", Printed);
    }
}
