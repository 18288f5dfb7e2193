// Part of the console host (a plain stand-in for the Unity player): starts the engine stand-in on the
// "Loading" scene and carries out one command a line, as a player's screen and fingers would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    private readonly TextWriter output;
    private string shownScene;
    private Text loadingText;
    private string shownLoading = "";
    private Vector2 touchAt;

    public Host(TextWriter output)
    {
        this.output = output;
    }

    /// <summary>
    /// Starts the engine with its PlayerPrefs in prefsFolder and loads the first scene, as Unity
    /// would load "Loading"; the game's Net will talk to the server at serverUrl.
    /// </summary>
    public void Start(string prefsFolder, string serverUrl)
    {
        Game5Scene.ServerUrl = serverUrl;
        EngineHost.Reset();
        EngineHost.LogHandler = line => output.WriteLine(line);
        EngineHost.PrefsFolder = prefsFolder;
        Scenes.Register();
        EngineHost.LoadScene("Loading");
        loadingText = EngineHost.Roots[0].GetComponent<Loading>().percent;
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
            case "key":
                EngineHost.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "touch":
                Touch(words[1], words.Length > 3 ? new Vector2(float.Parse(words[2]), float.Parse(words[3])) : new Vector2(0, 0));
                break;
            case "click":
                // a name may hold spaces ("pointInfos 1"): the rest of the line
                Click(string.Join(" ", words.Skip(1)));
                break;
            case "tap":
                Tap(string.Join(" ", words.Skip(1)));
                break;
            case "drag":
                Drag(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "open":
                UIControl._instance.ShowDlg((DlgId)Enum.Parse(typeof(DlgId), words[1]));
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

    /// <summary>
    /// Prints the loading screen's text as it climbs, and each scene as it comes.
    /// </summary>
    private void SceneChanged()
    {
        if (loadingText != null && loadingText.text != shownLoading)
        {
            shownLoading = loadingText.text;
            output.WriteLine("  " + shownLoading);
        }
        if (EngineHost.ActiveScene != shownScene)
        {
            shownScene = EngineHost.ActiveScene;
            output.WriteLine("== scene " + shownScene);
        }
    }

    /// <summary>
    /// Touch 0 for the next frame: "began X Y" puts the finger down, "moved DX DY" moves it,
    /// "ended" lifts it.
    /// </summary>
    private void Touch(string phase, Vector2 value)
    {
        TouchPhase touchPhase = (TouchPhase)Enum.Parse(typeof(TouchPhase), phase, true);
        Vector2 delta = new Vector2(0, 0);
        if (touchPhase == TouchPhase.Began)
        {
            touchAt = value;
        }
        else if (touchPhase == TouchPhase.Moved)
        {
            delta = value;
            touchAt = new Vector2(touchAt.x + value.x, touchAt.y + value.y);
        }
        EngineHost.SetTouch(touchPhase, touchAt, delta);
    }

    /// <summary>
    /// A click on the topmost (last drawn) active button of that name: a Button with listeners gets
    /// its onClick; else
    /// what the scene would wire to it: its own BtnClick(), or the handler of the dialog it is on
    /// (onBtnLisenter, OnClickList, BtnClickList); a button the scene has but the host did not make
    /// goes to the topmost active dialog with such a handler.
    /// </summary>
    private void Click(string name)
    {
        GameObject target = Active().LastOrDefault(go => go.name == name);
        Button button = target != null ? target.GetComponent<Button>() : null;
        if (button != null && Listeners(button) > 0)
        {
            button.OnPointerClick(Pointer(target));
            return;
        }
        if (target != null && Call(target, "BtnClick"))
        {
            return;
        }
        List<GameObject> dialogs = target != null ? Ancestors(target).ToList() : Active().Reverse().ToList();
        GameObject pressed = target ?? Named(name);
        bool handled = dialogs.Any(dialog => dialog.transform.GetComponents<MonoBehaviour>().Any(script => Handle(script, pressed)));
        if (pressed != target)
        {
            UnityEngine.Object.DestroyImmediate(pressed);
        }
        if (!handled)
        {
            output.WriteLine("no button " + name);
        }
    }

    // The listeners the game's code added to the button (the engine keeps them in m_Calls).
    private static int Listeners(Button button)
    {
        FieldInfo calls = typeof(UnityEngine.Events.UnityEventBase).GetField("m_Calls", BindingFlags.Instance | BindingFlags.NonPublic);
        return ((System.Collections.IList)calls.GetValue(button.onClick)).Count;
    }

    private static bool Handle(MonoBehaviour script, GameObject button)
    {
        foreach (string handler in new[] { "onBtnLisenter", "OnClickList", "BtnClickList" })
        {
            MethodInfo method = script.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == 1)
            {
                Type parameter = method.GetParameters()[0].ParameterType;
                Button b = button.GetComponent<Button>() ?? button.AddComponent<Button>();
                method.Invoke(script, new object[] { parameter == typeof(Button) ? (object)b : button });
                return true;
            }
        }
        return false;
    }

    private static bool Call(GameObject target, string method)
    {
        foreach (MonoBehaviour script in target.transform.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(script, null);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A finger on the object: its pointer-down and click handlers.
    /// </summary>
    private void Tap(string name)
    {
        GameObject target = Find(name);
        PointerEventData data = Pointer(target);
        foreach (IPointerDownHandler handler in target.transform.GetComponents<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        foreach (IPointerClickHandler handler in target.transform.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(data);
        }
    }

    /// <summary>
    /// A finger drags the object and lifts over the object named onto (or over itself).
    /// </summary>
    private void Drag(string name, string onto)
    {
        GameObject target = Find(name);
        PointerEventData data = Pointer(target);
        foreach (IBeginDragHandler handler in target.transform.GetComponents<IBeginDragHandler>())
        {
            handler.OnBeginDrag(data);
        }
        GameObject end = onto != null ? Find(onto) : target;
        data.pointerEnter = end;
        data.position = end.transform.position;
        foreach (IDragHandler handler in target.transform.GetComponents<IDragHandler>())
        {
            handler.OnDrag(data);
        }
        foreach (IEndDragHandler handler in target.transform.GetComponents<IEndDragHandler>())
        {
            handler.OnEndDrag(data);
        }
    }

    private GameObject Find(string name)
    {
        GameObject target = Active().LastOrDefault(go => go.name == name);
        if (target == null)
        {
            throw new ArgumentException("no active object " + name);
        }
        return target;
    }

    private static PointerEventData Pointer(GameObject target)
    {
        PointerEventData data = new PointerEventData(EventSystem.current);
        data.pointerEnter = target;
        data.position = target.transform.position;
        return data;
    }

    private static GameObject Named(string name)
    {
        GameObject button = new GameObject(name);
        button.AddComponent<Button>();
        return button;
    }

    private static IEnumerable<GameObject> Ancestors(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            yield return t.gameObject;
        }
    }

    /// <summary>
    /// Every active object of the scene, a parent before its children.
    /// </summary>
    private static IEnumerable<GameObject> Active()
    {
        Stack<Transform> todo = new Stack<Transform>(EngineHost.Roots.Select(r => r.transform).Reverse());
        while (todo.Count > 0)
        {
            Transform t = todo.Pop();
            if (!t.gameObject.activeInHierarchy)
            {
                continue;
            }
            yield return t.gameObject;
            for (int i = t.childCount - 1; i >= 0; i--)
            {
                todo.Push(t.GetChild(i));
            }
        }
    }

    /// <summary>
    /// Prints what a player would read: the open dialogs and the text of every active Text.
    /// </summary>
    private void Show()
    {
        output.WriteLine("scene: " + EngineHost.ActiveScene);
        if (UIControl._instance != null)
        {
            output.WriteLine("dialogs: " + string.Join(", ", UIControl._instance.dlgList.Where(d => d.activeInHierarchy).Select(d => d.name)));
        }
        foreach (GameObject go in Active().ToList())
        {
            foreach (Text text in go.transform.GetComponents<Text>())
            {
                if (!string.IsNullOrEmpty(text.text))
                {
                    output.WriteLine("  " + text.name + ": " + text.text);
                }
            }
        }
    }
}
