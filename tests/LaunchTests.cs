using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void LaunchReachesTheStartScreenWithTheFirstCourseBuilt()
    {
        Player.Load();

        Assert.Equal(GameState.StartScreen, GameManager.instance.gameState);
        Assert.True(CanvasManager.instance.startScreenCanvas.activeInHierarchy);
        Assert.False(CanvasManager.instance.gameplayCanvas.activeInHierarchy);
        Assert.Equal("FirstCourse(Clone)", GameManager.instance.currentCourse.name);
    }
}
