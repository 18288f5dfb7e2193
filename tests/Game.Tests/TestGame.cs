using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host as the program does, on a PlayerPrefs folder of the test's own.
/// </summary>
public static class TestGame
{
    /// <summary>
    /// The server stand-in the tests' games talk to, one for the test process, as the program
    /// starts one; each test's fresh PlayerPrefs folder gives its game a device of its own there.
    /// </summary>
    public static readonly string ServerUrl = new GameServer().Start();

    public static string NewFolder()
    {
        return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// A fresh start of the program: the game's save singletons are new, as in a new process. The
    /// game talks to the server at url, else to the tests' server stand-in.
    /// </summary>
    public static Host Start(StringWriter log, string folder = null, string url = null)
    {
        foreach (Type type in new[] { typeof(GameData), typeof(AppData), typeof(LocalData) })
        {
            type.GetField("s_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
        Host host = new Host(log);
        host.Start(folder ?? NewFolder(), url ?? ServerUrl);
        return host;
    }

    /// <summary>
    /// Starts the program and plays until the Game5 scene has started.
    /// </summary>
    public static Host Game5(StringWriter log, string folder = null, string url = null)
    {
        Host host = Start(log, folder, url);
        for (int i = 0; i < 400 && EngineHost.ActiveScene != "Game5"; i++)
        {
            host.Execute("frames 1");
        }
        host.Execute("frames 5");
        return host;
    }
}
