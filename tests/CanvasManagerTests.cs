using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class CanvasManagerTests : GameTest
{
    [Fact]
    public void TheSmallResetButtonEndsTheRoundMidShot()
    {
        Play();
        Run("down", "up");
        Assert.True(GameManager.instance.restartButton.activeSelf);
        Run("click SmallResetButton");

        Assert.Equal(GameState.GameOver, GameManager.instance.gameState);
        Assert.True(GameManager.instance.ball == null);
        Assert.NotNull(GameObject.Find("Poof(Clone)"));
    }

    [Fact]
    public void SoundIsSwitchedSavedAndAppliedAtTheNextLaunch()
    {
        Player.Load();
        Run("click SoundButtonStartScreen");
        Assert.Equal(0f, SoundManager.instance.efxSource2.volume);
        Assert.Same(CanvasManager.instance.startScreenSoundDisabledSprite, CanvasManager.instance.soundButtonStartScreen.GetComponent<Image>().sprite);
        Assert.False(PlayerPrefs.GetBool("soundEnabled"));

        Player.Load();
        Assert.Equal(0f, SoundManager.instance.musicSource.volume);
        Run("click SoundButtonStartScreen");
        Assert.Equal(0.4f, SoundManager.instance.efxSource1.volume);
        Assert.Equal(0.4f, SoundManager.instance.efxSource2.volume);
        Assert.Equal(0.1f, SoundManager.instance.musicSource.volume);
        Assert.Same(CanvasManager.instance.soundEnabledSprite, CanvasManager.instance.soundButton.GetComponent<Image>().sprite);
    }

    [Fact]
    public void MoonModeFlipsOnlyBeforeTheHitAndLikeOpensThePage()
    {
        Play();
        Run("click MoonButton");
        Assert.False(GameManager.instance.moonMode);
        Run("down", "up", "click MoonButton");
        Assert.False(GameManager.instance.moonMode);

        Run("click SmallResetButton", "click LikeButton");
        Assert.Contains("[url] opened https://www.facebook.com/golf", Printed);
    }

    [Fact]
    public void TheLogoBobsAndTheAdjustersCentreTheirPairs()
    {
        Player.Load();
        RectTransform logo = GameObject.Find("SpeedGolfSprite").GetComponent<RectTransform>();
        float start = logo.anchoredPosition.y;
        Run("wait 0.5");
        Assert.NotEqual(start, logo.anchoredPosition.y);
        Assert.InRange(logo.anchoredPosition.y, start - 8f, start + 8f);

        Run("down", "up", "click ExitTutorialButton", "wait 0.1");
        EndRound();
        Assert.Equal(-25f, GameObject.Find("Currency").GetComponent<RectTransform>().anchoredPosition.x);
        Assert.Equal(new Vector2(65f, 6f), GameObject.Find("CurrencyCoin").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(50f, GameObject.Find("BestLabel").GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void GameplayShowsScoreWindLightAndPopup()
    {
        Play();
        Assert.Equal("1", Text("ScoreText"));
        RectTransform arrow = CanvasManager.instance.windGameObject.transform.GetChild(0).GetComponent<RectTransform>();
        GameManager.instance.wind = 2;
        Run("wait 0.15");
        Assert.Equal(-0.5f, arrow.localScale.x);
        Assert.Equal(-108f, arrow.anchoredPosition.x);
        GameObject particle = GameObject.Find("WindParticle(Clone)");
        Engine.RunFrame(Player.frame);
        Assert.Equal(6f, particle.GetComponent<Rigidbody2D>().velocity.x);

        GameManager.instance.wind = -2;
        Run("wait 0.1");
        Assert.Equal(new Vector2(-61f, 0f), arrow.anchoredPosition);
        Assert.Equal(0.5f, arrow.localScale.x);
        Assert.Equal(GameManager.instance.ball.transform.position, GameObject.Find("Light").transform.position);

        Run("hit Flag");
        float popup = CanvasManager.instance.pointsCanvas.transform.position.y;
        Run("wait 0.5");
        Assert.Equal(popup + 0.5f, CanvasManager.instance.pointsCanvas.transform.position.y, 1);
        Assert.True(particle == null);
    }
}
