using Xunit;

public class BallControllerTests : GameTest
{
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
    }
}
