/*
 * Launch tests load the player's scene and check the state it starts in. On empty data it opens
 * the start screen on the first course with zeroed counters and default volumes. With saved
 * progress it restores coins, theme, sound and course, and the ad and games services print their
 * start-up lines to the console that GameTest captures. The language test shows that the device
 * language is used only when the localization data has it.
 */
using I2.Loc;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void AFirstLaunchStartsFromDefaultsOnTheFirstCourse()
    {
        Player.Load();

        Assert.Equal(GameState.StartScreen, GameManager.instance.gameState);
        Assert.True(CanvasManager.instance.startScreenCanvas.activeInHierarchy);
        Assert.False(CanvasManager.instance.gameplayCanvas.activeInHierarchy);
        // Unity names an instantiated copy after its prefab plus "(Clone)", so this checks that
        // the first course prefab was the one spawned.
        Assert.Equal("FirstCourse(Clone)", GameManager.instance.currentCourse.name);
        Assert.Equal(0, SaveController.instance.totalGames);
        Assert.Equal(0, SaveController.instance.totalCoins);
        Assert.Equal(GameTheme.Default, ThemeManager.instance.selectedTheme);
        Assert.Equal(0.4f, SoundManager.instance.efxSource1.volume);
        Assert.Equal(0.1f, SoundManager.instance.musicSource.volume);
    }

    [Fact]
    public void ALaunchLoadsTheSavedProgressAndStartsTheServices()
    {
        Saved(highscore: 3, coins: 40, games: 2, theme: GameTheme.Egypt);
        // Sound is saved as off apart from Saved, so after the load music should be at volume 0
        // and the sound button should show the disabled sprite.
        PreviewLabs.PlayerPrefs.SetBool("soundEnabled", false);
        PreviewLabs.PlayerPrefs.Flush();
        Player.Load();

        Assert.Equal(40, SaveController.instance.totalCoins);
        // With a saved highscore of 3 the course is not the first one, and the second tutorial
        // button is hidden.
        Assert.NotEqual("FirstCourse(Clone)", GameManager.instance.currentCourse.name);
        Assert.False(GameManager.instance.tutorialButton2.activeSelf);
        Assert.Equal(GameTheme.Egypt, ThemeManager.instance.selectedTheme);
        Assert.Same(ThemeManager.instance.egyptTheme.layer1, GameObject.FindWithTag("TerrainLayer1").GetComponent<Renderer>().sharedMaterial);
        Assert.Equal(0f, SoundManager.instance.musicSource.volume);
        Assert.Same(CanvasManager.instance.soundDisabledSprite, CanvasManager.instance.soundButton.GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.True(CanvasManager.instance.startScreenCanvas.activeInHierarchy);
        Assert.Contains("[ads] started for publisher local-publisher", Printed);
        Assert.Contains("[ads] rewarded video fetched", Printed);
        Assert.Contains("[games] signed in silently", Printed);
    }

    [Fact]
    public void TheDeviceLanguageIsUsedOnlyWhenTheDataFileHasIt()
    {
        Application.systemLanguage = SystemLanguage.French;
        Player.Load();
        // French is not in the data, so the current language stays empty and a term comes back as
        // its own key.
        Assert.Equal("", LocalizationManager.CurrentLanguage);
        Assert.Equal("Level", LocalizationManager.GetTermTranslation("Level"));

        Application.systemLanguage = SystemLanguage.English;
        Player.Load();
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
    }
}
