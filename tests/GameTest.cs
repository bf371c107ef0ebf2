using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Each test plays the player's scene with its own persistent data path and reads what was printed.
/// No test may log a script exception.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "golf-test-" + Guid.NewGuid());
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Application.persistentDataPath = dataPath;
        Application.systemLanguage = SystemLanguage.English;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        IAP.storeProducts.Clear();
        IAP.purchasesPaid = false;
        Console.SetOut(output);
    }

    protected string Printed { get { return output.ToString(); } }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Player.Run(command);
    }

    /// <summary>Progress saved by an earlier run.</summary>
    protected static void Saved(int highscore, int coins = 0, int games = 0, GameTheme theme = GameTheme.Default)
    {
        PlayerPrefs.SetBool("savedData", true);
        PlayerPrefs.SetInt("highscore", highscore);
        PlayerPrefs.SetInt("totalCoins", coins);
        PlayerPrefs.SetInt("totalGames", games);
        PlayerPrefs.SetInt("selectedTheme", (int)theme);
        PlayerPrefs.Flush();
    }

    /// <summary>Launches and taps into gameplay (through the tutorial below highscore 2); the ball is on the course.</summary>
    protected static void Play()
    {
        Player.Load();
        Run("down", "up");
        if (GameManager.instance.gameState == GameState.Tutorial) Run("click ExitTutorialButton");
        Run("wait 0.1");
    }

    /// <summary>A shot, then the restart button: the round ends.</summary>
    protected static void EndRound()
    {
        Run("down", "up", "click SmallResetButton");
    }

    protected static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    protected static bool Played(AudioClip clip)
    {
        return SoundManager.instance.efxSource1.clip == clip || SoundManager.instance.efxSource2.clip == clip;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        int exceptions = Engine.exceptionCount;
        Engine.Unload();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
        Assert.Equal(0, exceptions);
    }
}
