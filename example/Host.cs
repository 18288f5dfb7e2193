// Part of the console host (a plain stand-in for the Unity player): starts the engine stand-in on the
// "Loading" scene and carries out one command a line: frames N, show, quit.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    private readonly TextWriter output;
    private string shownScene;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Starts the engine with its PlayerPrefs in prefsFolder and loads the first scene, as Unity
    /// would load "Loading".
    /// </summary>
    public void Start(string prefsFolder)
    {
        EngineHost.Reset();
        EngineHost.LogHandler = line => output.WriteLine(line);
        EngineHost.PrefsFolder = prefsFolder;
        Scenes.Register();
        EngineHost.LoadScene("Loading");
        SceneChanged();
    }

    /// <summary>
    /// Carries out one command; false when the host should quit.
    /// </summary>
    public bool Execute(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        switch (words[0])
        {
            case "frames":
                int n = words.Length > 1 ? int.Parse(words[1]) : 1;
                for (int i = 0; i < n; i++)
                {
                    EngineHost.Step();
                    SceneChanged();
                }
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    private void SceneChanged()
    {
        if (EngineHost.ActiveScene != shownScene)
        {
            shownScene = EngineHost.ActiveScene;
            output.WriteLine("== scene " + shownScene);
        }
    }

    /// <summary>
    /// Prints what a player would read: the text of every active Text.
    /// </summary>
    private void Show()
    {
        output.WriteLine("scene: " + EngineHost.ActiveScene);
        foreach (GameObject root in EngineHost.Roots.ToList())
        {
            ShowTexts(root.transform);
        }
    }

    private void ShowTexts(Transform node)
    {
        if (!node.gameObject.activeInHierarchy)
        {
            return;
        }
        foreach (Text text in node.GetComponents<Text>())
        {
            if (!string.IsNullOrEmpty(text.text))
            {
                output.WriteLine("  " + text.name + ": " + text.text);
            }
        }
        for (int i = 0; i < node.childCount; i++)
        {
            ShowTexts(node.GetChild(i));
        }
    }
}
