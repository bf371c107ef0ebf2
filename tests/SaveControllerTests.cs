/*
 * Checks one round trip of persistence: values changed in memory are written by the
 * OnApplicationQuit broadcast and read back on the next load. ClearData then resets the unlocks,
 * the ad removal and the review flag.
 */
using UnityEngine;
using Xunit;

public class SaveControllerTests : GameTest
{
    [Fact]
    public void ProgressSurvivesARestartUntilClearData()
    {
        Player.Load();
        SaveController save = SaveController.instance;
        save.highscore = 4;
        save.totalCoins = 70;
        save.totalGames = 9;
        save.soundEnabled = false;
        ThemeManager.instance.SetGameTheme(GameTheme.Egypt);
        ReviewController.instance.reviewMade = true;
        AdController.instance.removeAllAds();
        save.SaveUnlock(true, "Egypt");
        // Broadcasting OnApplicationQuit to the scene triggers the save that the next load reads
        // back.
        Engine.Broadcast("OnApplicationQuit");

        Player.Load();
        save = SaveController.instance;
        Assert.Equal(new[] { 4, 70, 9 }, new[] { save.highscore, save.totalCoins, save.totalGames });
        Assert.False(save.soundEnabled);
        Assert.Equal(GameTheme.Egypt, ThemeManager.instance.selectedTheme);
        Assert.True(ReviewController.instance.reviewMade);
        Assert.True(AdController.instance.adsDisabled);
        Assert.True(save.LoadUnlock("Egypt"));

        save.ClearData();
        Assert.False(AdController.instance.adsDisabled);
        Assert.False(ReviewController.instance.reviewMade);
        Assert.False(save.LoadUnlock("Egypt"));
        // SaveData writes the cleared state before the reload. After the reload the highscore is 1
        // rather than 0, and sound is enabled again.
        save.SaveData();
        Player.Load();
        save = SaveController.instance;
        Assert.Equal(new[] { 1, 0, 0 }, new[] { save.highscore, save.totalCoins, save.totalGames });
        Assert.Equal(GameTheme.Default, ThemeManager.instance.selectedTheme);
        Assert.False(AdController.instance.adsDisabled);
        Assert.True(save.soundEnabled);
    }
}
