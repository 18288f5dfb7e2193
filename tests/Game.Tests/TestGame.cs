using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host as the program does, on a PlayerPrefs folder of the test's own.
/// </summary>
public static class TestGame
{
    public static string NewFolder()
    {
        return Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    public static Host Start(StringWriter log, string folder = null)
    {
        Host host = new Host(log);
        host.Start(folder ?? NewFolder());
        return host;
    }
}
