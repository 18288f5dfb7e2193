// The console host: a plain stand-in for the Unity player. It loads the game's scenes on the engine
// stand-in (stubs/UnityEngine), runs the frames and reads a player's commands from standard input.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = args.Length > 0 ? args[0] : "saves";
        Host host = new Host(Console.Out);
        host.Start(prefs);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!host.Execute(line))
            {
                break;
            }
        }
        return 0;
    }
}
