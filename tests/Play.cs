using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots scenes through the example's host without sleeping, and plays them as a player.</summary>
public static class Play
{
    public static Host Boot(string scene = "LoadingScreen", RuntimePlatform platform = RuntimePlatform.LinuxPlayer, int gameCenterPort = 0)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "tennis-tests-" + Guid.NewGuid().ToString("N"));
        // A new process starts with LoadingScreen's static next level; an earlier test's match leaves it on MainGameScene.
        typeof(LoadingScreen).GetField("LevelToLoad", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, "MainMenuScreen");
        Host host = Host.Boot(scene, prefs, platform, false, gameCenterPort);
        return host;
    }

    public static PlayerController Player { get { return GameObject.Find("Player").GetComponent<PlayerController>(); } }

    /// <summary>Waits up to the time given until the condition holds.</summary>
    public static bool Until(this Host host, Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Host.FrameTime)
        {
            if (condition()) return true;
            host.Frame();
        }
        return condition();
    }

    /// <summary>Waits until the start screen's Play button takes input.</summary>
    public static void Ready(Host host)
    {
        Assert.True(host.Until(() => Application.loadedLevelName == "MainMenuScreen" && GameObject.Find("OpponentPlayerDisconnected") == null && GameObject.Find("Play") != null && InputX.Enabled, 5));
    }

    /// <summary>From a new player's boot to the first serve of a match.</summary>
    public static Host ToMatch()
    {
        Host host = Boot();
        host.Wait(2);
        host.Tap("Play");
        host.Wait(1);
        host.Tap("Next");
        host.Wait(1);
        host.Tap("Next");
        Assert.True(host.Until(() => Application.loadedLevelName == "MainGameScene", 3));
        host.Wait(1.5f);
        return host;
    }

    /// <summary>Swipes up each time the player may hit, until the score changes.</summary>
    public static void ReturnUntilPoint(Host host, params float[] swipe)
    {
        string before = Scores();
        for (int i = 0; i < 3000 && Scores() == before; i++)
        {
            if (Player.canHit && !GameController.GameScorePause) host.Drag(swipe.Length > 0 ? swipe : new[] { 0.5f, 0.2f, 0.5f, 0.6f });
            else host.Frame();
        }
    }

    /// <summary>The player's side first: points, then sets, then the scene.</summary>
    public static string Scores()
    {
        GameController game = GameController.Instance;
        return game.scorePlayer2.playerScore.text + "-" + game.scorePlayer1.playerScore.text + " sets " + GameController.win2 + "-" + GameController.win1 + " " + Application.loadedLevelName;
    }
}
