// Part of a plain stand-in for the Unity engine. Not a Unity class: the host's handle on the
// stand-in, through which the console host and the tests drive it (scenes, resources, frames, input).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Plays Unity's part for the host: registers scenes and resources, loads scenes, steps frames,
    /// sets the next frame's input, seeds Random and names the PlayerPrefs folder.
    /// </summary>
    public static class EngineHost
    {
        private static string _prefsFolder;

        /// <summary>Writes Debug.Log lines; Debug.LogError lines come prefixed "ERROR: ".</summary>
        public static Action<string> LogHandler = Console.WriteLine;

        /// <summary>Fires once a frame after Update and the coroutines, before LateUpdate.</summary>
        public static event Action AfterUpdate;

        /// <summary>The unscaled length of a frame in seconds.</summary>
        public static float FrameTime { get; set; } = 0.02f;

        /// <summary>Folder of PlayerPrefs.json and device_id (made when first needed); default ./UnityPrefs.</summary>
        public static string PrefsFolder
        {
            get { return _prefsFolder ?? Path.Combine(Directory.GetCurrentDirectory(), "UnityPrefs"); }
            set
            {
                _prefsFolder = value;
                PlayerPrefs.Forget();
                SystemInfo.Forget();
            }
        }

        /// <summary>Name of the scene last loaded.</summary>
        public static string ActiveScene
        {
            get { return PlayerLoop.activeScene; }
        }

        /// <summary>The live root objects of the scene, in creation order.</summary>
        public static IReadOnlyList<GameObject> Roots
        {
            get { return PlayerLoop.Roots(); }
        }

        /// <summary>
        /// Forgets everything: objects, coroutines, Invoke calls, scenes, resources, input,
        /// AfterUpdate handlers; time back to 0 with timeScale 1; PlayerPrefs re-read from the folder.
        /// </summary>
        public static void Reset()
        {
            PlayerLoop.Reset();
            Input.Clear();
            Time._time = 0f;
            Time._unscaledTime = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.inFixedStep = false;
            FrameTime = 0.02f;
            AfterUpdate = null;
            Application.targetFrameRate = -1;
            RenderSettings.Reset();
            Shader.globalFloats.Clear();
            PlayerPrefs.Forget();
            SystemInfo.Forget();
        }

        /// <summary>
        /// The builder creates the scene's objects. While it runs no message is sent (fields can be
        /// filled first, as a scene file would); when it returns, active objects get Awake and OnEnable.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            PlayerLoop.scenes[name] = build;
        }

        /// <summary>
        /// Resources.Load(path) returns the asset. A GameObject registered here leaves the scene with
        /// its children: no messages ever, not found, kept across loads; Instantiate makes scene copies.
        /// </summary>
        public static void RegisterResource(string path, Object asset)
        {
            Resources.assets[path] = asset;
            if (asset is GameObject go)
            {
                PlayerLoop.MarkAsset(go);
            }
        }

        /// <summary>
        /// A listener as a scene file holds it: Instantiate's copy of the event calls the method on
        /// the copy of its target, where the target is copied with it.
        /// </summary>
        public static void AddPersistentListener(Events.UnityEvent unityEvent, Events.UnityAction call)
        {
            unityEvent.AddPersistentCall(call);
        }

        /// <summary>Destroys every scene object, then builds the registered scene at once.</summary>
        public static void LoadScene(string name)
        {
            PlayerLoop.LoadScene(name);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                PlayerLoop.Frame();
            }
        }

        public static void Seed(int seed)
        {
            Random.rng = new System.Random(seed);
        }

        /// <summary>The key is held during the next frame only.</summary>
        public static void SetKey(KeyCode key)
        {
            Input.pendingKeys.Add(key);
        }

        /// <summary>Touch 0 exists during the next frame only.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position, Vector2 deltaPosition)
        {
            Input.pendingTouch = new Touch { phase = phase, position = position, deltaPosition = deltaPosition };
        }

        public static void SetMousePosition(Vector3 p)
        {
            Input._mousePosition = p;
        }

        internal static void RaiseAfterUpdate()
        {
            Action handlers = AfterUpdate;
            if (handlers == null)
            {
                return;
            }
            foreach (Action a in handlers.GetInvocationList())
            {
                try
                {
                    a();
                }
                catch (Exception ex)
                {
                    PlayerLoop.LogException(ex);
                }
            }
        }
    }
}
