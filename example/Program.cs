// The console host: a plain stand-in for the Unity player. It loads the game's scenes on the engine
// stand-in (stubs/UnityEngine), runs the frames and reads a player's commands from standard input.
// The game talks to the server stand-in (stubs/GameServer), which it starts itself unless it is given
// a server url: dotnet run --project example -- [prefs-folder] [--url http://...].
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "saves";
        string url = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--url" && i + 1 < args.Length)
            {
                url = args[++i];
            }
            else
            {
                prefs = args[i];
            }
        }
        GameServer server = null;
        if (url == null)
        {
            server = new GameServer();
            url = server.Start();
        }
        Host host = new Host(Console.Out);
        host.Start(prefs, url);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!host.Execute(line))
            {
                break;
            }
        }
        if (server != null)
        {
            server.Stop();
        }
        return 0;
    }
}
