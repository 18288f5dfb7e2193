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
                int n;
                if (words.Length == 1 || !int.TryParse(words[1], out n))
                {
                    n = 1;
                }
                for (int i = 0; i < n; i++)
                {
                    EngineHost.Step();
                    SceneChanged();
                }
                break;
            case "key":
                KeyCode key;
                if (words.Length > 1 && Enum.TryParse(words[1], out key) && Enum.IsDefined(typeof(KeyCode), key))
                {
                    EngineHost.SetKey(key);
                }
                else
                {
                    output.WriteLine("no key " + string.Join(" ", words.Skip(1)));
                }
                break;
            case "touch":
                TouchPhase phase;
                float x = 0, y = 0;
                if (words.Length > 1 && Enum.TryParse(words[1], true, out phase) && Enum.IsDefined(typeof(TouchPhase), phase)
                    && (words.Length < 4 || float.TryParse(words[2], out x) && float.TryParse(words[3], out y)))
                {
                    Touch(phase, new Vector2(x, y));
                }
                else
                {
                    output.WriteLine("no touch " + string.Join(" ", words.Skip(1)));
                }
                break;
            case "click":
                // a name may hold spaces ("pointInfos 1"): the rest of the line
                Click(string.Join(" ", words.Skip(1)));
                break;
            case "tap":
                Tap(string.Join(" ", words.Skip(1)));
                break;
            case "drag":
                // "drag NAME DX DY": a finger that travels DX, DY; "drag NAME [ONTO]": one that lifts
                // over ONTO (the rest of the line)
                float dx = 0, dy = 0;
                bool travel = words.Length == 4 && float.TryParse(words[2], out dx) && float.TryParse(words[3], out dy);
                if (words.Length > 1)
                {
                    Drag(words[1], travel || words.Length == 2 ? null : string.Join(" ", words.Skip(2)), new Vector2(dx, dy));
                }
                break;
            case "open":
                Open(words.Length > 1 ? words[1] : "");
                break;
            case "type":
                // the text is the rest of the line
                string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                TypeInto(parts.Length > 1 ? parts[1] : "", parts.Length > 2 ? parts[2] : "");
                break;
            case "back":
                // the Java SDK hands the phone's back key to the game as a message to SDKTool
                Call(SDKTool._instan.gameObject, "ExitAndroid");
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
    private void Touch(TouchPhase touchPhase, Vector2 value)
    {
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
    /// goes to the topmost active dialog with such a handler. A button the player cannot press (one
    /// that is not enabled, or one that dialog holds hidden) is not pressed.
    /// </summary>
    private void Click(string name)
    {
        GameObject target = Active().LastOrDefault(go => go.name == name);
        Button button = target != null ? target.GetComponent<Button>() : null;
        List<GameObject> dialogs = target != null ? Ancestors(target).ToList() : Active().Reverse().ToList();
        if (Disabled(target) || target == null
            && dialogs.FirstOrDefault(dialog => dialog.transform.GetComponents<MonoBehaviour>().Any(script => Handler(script) != null)) is GameObject taker
            && Tree(taker.transform).Any(go => go.name == name))
        {
            output.WriteLine("no button " + name);
            return;
        }
        if (button != null && Listeners(button) > 0)
        {
            button.OnPointerClick(Pointer(target));
            return;
        }
        if (target != null && Call(target, "BtnClick"))
        {
            return;
        }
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

    // The listeners the game's code added to the button (the engine keeps them in m_Calls) and
    // those the scene wired.
    private static int Listeners(Button button)
    {
        FieldInfo calls = typeof(UnityEngine.Events.UnityEventBase).GetField("m_Calls", BindingFlags.Instance | BindingFlags.NonPublic);
        return ((System.Collections.IList)calls.GetValue(button.onClick)).Count + button.onClick.GetPersistentEventCount();
    }

    // The dialog's button handler the scene wires its buttons to, or null.
    private static MethodInfo Handler(MonoBehaviour script)
    {
        return new[] { "onBtnLisenter", "OnClickList", "BtnClickList" }
            .Select(handler => script.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .FirstOrDefault(method => method != null && method.GetParameters().Length == 1);
    }

    private static bool Handle(MonoBehaviour script, GameObject button)
    {
        MethodInfo method = Handler(script);
        if (method == null)
        {
            return false;
        }
        Type parameter = method.GetParameters()[0].ParameterType;
        Button b = button.GetComponent<Button>() ?? button.AddComponent<Button>();
        method.Invoke(script, new object[] { parameter == typeof(Button) ? (object)b : button });
        return true;
    }

    // A button that is there but not enabled: a player's finger does nothing on it.
    private static bool Disabled(GameObject target)
    {
        Button button = target != null ? target.GetComponent<Button>() : null;
        return button != null && !button.IsActive();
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
        if (target == null)
        {
            return;
        }
        if (Disabled(target))
        {
            output.WriteLine("no button " + name);
            return;
        }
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
    /// A finger drags the object, travelling by delta, and lifts over the object named onto (the
    /// topmost one of that name other than the dragged object, which no longer blocks the finger),
    /// or over itself.
    /// </summary>
    private void Drag(string name, string onto, Vector2 delta)
    {
        GameObject target = Find(name);
        GameObject end = onto == null ? target : Active().LastOrDefault(go => go.name == onto && go != target);
        if (target == null)
        {
            return;
        }
        if (end == null)
        {
            output.WriteLine("no active object " + onto);
            return;
        }
        PointerEventData data = Pointer(target);
        foreach (IBeginDragHandler handler in target.transform.GetComponents<IBeginDragHandler>())
        {
            handler.OnBeginDrag(data);
        }
        data.pointerEnter = end;
        data.position = onto == null ? new Vector2(data.position.x + delta.x, data.position.y + delta.y) : (Vector2)end.transform.position;
        data.delta = delta;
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
            output.WriteLine("no active object " + name);
        }
        return target;
    }

    /// <summary>
    /// Opens a dialog by its DlgId, or a panel under Canvas_UI by its object name, as the home
    /// screen's buttons would: one of UIControl.dlgList through ShowDlg, one with a toggle of
    /// UIControl.Toggles named after it (NAMEToggle) by turning that on, any other set active.
    /// </summary>
    private void Open(string name)
    {
        DlgId id;
        // the loading scene has no dialogs
        GameObject panel = UIControl._instance == null ? null : Tree(UIControl._instance.transform).FirstOrDefault(go => go.name == name);
        if (UIControl._instance != null && Enum.TryParse(name, out id) && Enum.IsDefined(typeof(DlgId), id))
        {
            UIControl._instance.ShowDlg(id);
        }
        else if (panel == null)
        {
            output.WriteLine("no panel " + name);
        }
        else if (UIControl._instance.dlgList.Contains(panel))
        {
            UIControl._instance.ShowDlg((DlgId)UIControl._instance.dlgList.IndexOf(panel));
        }
        else if (UIControl._instance.Toggles.FirstOrDefault(t => t.name == name + "Toggle") is Toggle toggle)
        {
            toggle.isOn = true;
        }
        else
        {
            panel.SetActive(true);
        }
    }

    /// <summary>
    /// Types text into the topmost active InputField of that name, as a player's typing does.
    /// </summary>
    private void TypeInto(string name, string text)
    {
        InputField field = Active().Where(go => go.name == name).Select(go => go.GetComponent<InputField>()).LastOrDefault(f => f != null);
        if (field == null)
        {
            output.WriteLine("no input field " + name);
            return;
        }
        field.text = text;
    }

    private static IEnumerable<GameObject> Tree(Transform t)
    {
        yield return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (GameObject go in Tree(t.GetChild(i)))
            {
                yield return go;
            }
        }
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
    /// The active panels and tips that open over the dialogs: the children of Canvas_UI with a game
    /// script that are not in UIControl.dlgList, and the objects under it named as the game names
    /// its popups (…Tip, …Dlg, …UI).
    /// </summary>
    private static IEnumerable<GameObject> Panels()
    {
        Transform canvas = UIControl._instance.transform;
        return Active().Where(go => go.transform.parent != null && !UIControl._instance.dlgList.Contains(go) && Ancestors(go.transform.parent.gameObject).Contains(canvas.gameObject)
            && (go.transform.parent == canvas && go.transform.GetComponents<MonoBehaviour>().Any(m => m.GetType().Assembly == typeof(UIControl).Assembly)
                || go.name.EndsWith("Tip") || go.name.EndsWith("Dlg") || go.name.EndsWith("UI")));
    }

    /// <summary>
    /// Prints what a player would read: the open dialogs, the panels and tips over them and the
    /// text of every active Text.
    /// </summary>
    private void Show()
    {
        output.WriteLine("scene: " + EngineHost.ActiveScene);
        if (UIControl._instance != null)
        {
            output.WriteLine("dialogs: " + string.Join(", ", UIControl._instance.dlgList.Where(d => d.activeInHierarchy).Select(d => d.name)));
            List<string> panels = Panels().Select(p => p.name).ToList();
            if (panels.Count > 0)
            {
                output.WriteLine("panels: " + string.Join(", ", panels));
            }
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
