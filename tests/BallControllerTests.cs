using System;
using UnityEngine;
using Xunit;

public class BallControllerTests : GameTest
{
    [Fact]
    public void TheTouchLocksTheAimAndTheReleaseShoots()
    {
        Play();
        BallController ball = BallController.instance;
        float lowest = 90f, highest = 0f;
        for (int i = 0; i < 150; i++)
        {
            Engine.RunFrame(Player.frame);
            lowest = Math.Min(lowest, ball.currentAngle);
            highest = Math.Max(highest, ball.currentAngle);
        }
        Assert.Equal(0f, lowest);
        Assert.Equal(90f, highest);

        Run("down");
        float angle = ball.currentAngle;
        Assert.Equal(Mathf.Cos(angle * Mathf.Deg2Rad), ball.direction.x, 4);
        Run("wait 0.5");
        Assert.Equal(angle, ball.currentAngle);
        Assert.True(ball.currentStrength > 1);

        GameManager.instance.wind = 3;
        Vector3 impulse = ball.velocity * GameManager.instance.modifiedForce;
        Run("up");
        Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
        Assert.True(ball.ballHitted);
        Assert.Equal(impulse.x, body.velocity.x, 3);
        Assert.True(Played(SoundManager.instance.ballHitSound));
        Assert.True(GameManager.instance.restartButton.activeSelf);
        float launched = body.velocity.x;
        Run("wait 0.5");
        Assert.True(body.velocity.x > launched);
    }

    [Fact]
    public void AHardShotOutOfViewEndsTheRound()
    {
        Play();
        for (int i = 0; i < 200 && BallController.instance.currentAngle > 30; i++) Engine.RunFrame(Player.frame);
        Run("down", "wait 0.9", "up", "wait 1.8");

        Assert.True(GameManager.instance.announcement1.activeSelf);
        Assert.True(GameManager.instance.isGameOver);
        Run("wait 1.3");
        Assert.Equal(GameState.GameOver, GameManager.instance.gameState);
    }

    [Fact]
    public void AStoppedBallEndsTheRoundTwoSecondsLater()
    {
        Play();
        Run("down", "up", "hit TerrainLayer1", "wait 2.5");

        Assert.True(GameManager.instance.isGameOver);
        Assert.False(BallController.instance.ballHitted);
        Assert.False(GameManager.instance.announcement1.activeSelf);
        Assert.Equal(GameState.Gameplay, GameManager.instance.gameState);
        Run("wait 2");
        Assert.Equal(GameState.GameOver, GameManager.instance.gameState);
        Assert.True(GameManager.instance.timer > 0);
    }

    [Fact]
    public void TheBallThroughTheHoleCompletesTheCourse()
    {
        Play();
        Run("down", "up", "enter Hole1", "exit Hole1");

        Assert.Equal(1, GameManager.instance.counter);
        Assert.True(GameManager.instance.announcement2.activeSelf);
        Run("wait 2.1");
        Assert.Equal(2, GameManager.instance.score);
        Assert.Equal(5, SaveController.instance.totalCoins);
        Assert.Equal(18f, GameManager.instance.currentCourse.transform.position.x);
        Run("wait 3", "down", "up");
        Assert.True(BallController.instance.ballHitted);
    }

    [Fact]
    public void GroundContactBeforeTheFlagIsNoChipIn()
    {
        Play();
        Run("down", "up", "hit TerrainLayer1", "hit Flag");

        Assert.True(GameManager.instance.announcement3.activeSelf);
        Assert.False(GameManager.instance.announcement2.activeSelf);
        Run("wait 2.1");
        Assert.Equal(2, GameManager.instance.score);
        Assert.Equal(0, SaveController.instance.totalCoins);
    }

    [Fact]
    public void OutOfViewInTheUrbanTutorialReplaysTheCourse()
    {
        Saved(highscore: 0, theme: GameTheme.Urban);
        Player.Load();
        Run("down", "up", "wait 6");

        Assert.Equal(GameState.Tutorial, GameManager.instance.gameState);
        Assert.False(GameManager.instance.isGameOver);
        Assert.Contains("Revive()", Printed);
    }
}
