using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would, on LoadingScreen or the scene named on the command line,
/// and plays the commands typed on standard input. Settings: GAME_PREFS, the folder of the saved
/// prefs; GAME_PLATFORM, Android to run the Android-only code (desktop otherwise); GAME_CENTER_PORT,
/// the loopback port on which two copies link for an online match (none: no peer).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = Environment.GetEnvironmentVariable("GAME_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TennisGame");
        var platform = Environment.GetEnvironmentVariable("GAME_PLATFORM") == "Android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        int port;
        int.TryParse(Environment.GetEnvironmentVariable("GAME_CENTER_PORT"), out port);
        Host host = Host.Boot(args.Length > 0 ? args[0] : "LoadingScreen", prefs, platform, true, port);
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!Engine.QuitRequested && !lines.IsCompleted)
        {
            string line;
            if (lines.TryTake(out line)) host.Run(line);
            else host.Frame();
        }
        PlayerPrefs.Save();
    }
}
