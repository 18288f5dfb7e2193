// Part of the console host (a plain stand-in for the Unity player): builds the game's scenes from the
// game's own classes, since the scene files are not here.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("Loading", BuildLoading);
        EngineHost.RegisterScene("Game5", BuildGame5);
    }

    /// <summary>
    /// The loading screen: a Loading component with its slider, percent text and background.
    /// </summary>
    private static void BuildLoading()
    {
        GameObject canvas = new GameObject("Canvas");
        Loading loading = canvas.AddComponent<Loading>();
        Placeholders.Fill(loading);
    }

    /// <summary>
    /// The game's scene: its objects, their fields, the config assets and the prefabs (Game5Scene).
    /// </summary>
    private static void BuildGame5()
    {
        Game5Scene.Build();
    }
}
