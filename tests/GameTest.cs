using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays the player's scene with its own persistent data path and reads what was printed.
/// No test may log a script exception.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "golf-test-" + Guid.NewGuid());
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Application.persistentDataPath = dataPath;
        Application.systemLanguage = SystemLanguage.English;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        IAP.storeProducts.Clear();
        IAP.purchasesPaid = false;
        Console.SetOut(output);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Player.Run(command);
    }

    /// <summary>A first launch played to gameplay through the tutorial, with the ball on the first course.</summary>
    protected static void Play()
    {
        Player.Load();
        Run("down", "up", "click ExitTutorialButton", "wait 0.1");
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
