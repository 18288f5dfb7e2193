// Part of a plain stand-in for the Unity engine: its frame loop (lifecycle messages, coroutines,
// delayed calls, destruction, scene loads), so the game's scripts run under .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's own bookkeeping and the order of a frame:
    /// Start (for new ones), FixedUpdate and the trigger pass (per fixed step), Update, coroutines,
    /// Invoke calls, animations, EngineHost.AfterUpdate, LateUpdate, WaitForEndOfFrame coroutines,
    /// pending Destroy, scene activation.
    /// </summary>
    internal static class PlayerLoop
    {
        private sealed class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public int frame;
        }

        private sealed class SceneLoad
        {
            public AsyncOperation op;
            public string name;
            public int frame;
        }

        private static long _serial;
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Component> _components = new List<Component>();
        private static readonly List<GameObject> _assets = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Invocation> _invokes = new List<Invocation>();
        private static readonly List<Object> _pendingDestroy = new List<Object>();
        private static readonly List<SceneLoad> _loads = new List<SceneLoad>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        // While above 0 (a scene builder or a copy is being made) no lifecycle message is sent.
        internal static int suppress;
        internal static int frameCount;
        internal static string activeScene = "";
        private static float _fixedAccum;

        internal static long NextSerial()
        {
            return ++_serial;
        }

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
        }

        internal static void Register(Component c)
        {
            if (!c.gameObject.isAsset)
            {
                _components.Add(c);
            }
        }

        internal static GameObject[] SceneObjectsSnapshot()
        {
            return _objects.FindAll(go => !go.destroyed).ToArray();
        }

        internal static Component[] ComponentsSnapshot()
        {
            return _components.ToArray();
        }

        internal static List<GameObject> Roots()
        {
            return _objects.FindAll(go => !go.destroyed && go._transform._parent == null);
        }

        // ---------------------------------------------------------------- assets

        /// <summary>The object and its children leave the scene for good: no messages, not found, kept across loads.</summary>
        internal static void MarkAsset(GameObject go)
        {
            if (go._transform._parent != null && !go._transform._parent.gameObject.isAsset)
            {
                go._transform._parent.children.Remove(go._transform);
                go._transform._parent = null;
            }
            MarkAssetTree(go);
        }

        private static void MarkAssetTree(GameObject go)
        {
            if (!go.isAsset)
            {
                go.isAsset = true;
                _objects.Remove(go);
                _assets.Add(go);
                foreach (Component c in go.components)
                {
                    _components.Remove(c);
                    c.enabledState = false;
                }
                StopCoroutinesOf(go);
            }
            foreach (Transform child in go._transform.children)
            {
                MarkAssetTree(child.gameObject);
            }
        }

        // ---------------------------------------------------------------- messages

        private static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            Dictionary<string, MethodInfo> byName;
            if (!_messages.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                _messages[type] = byName;
            }
            string key = argCount == 0 ? message : message + "/" + argCount;
            MethodInfo found;
            if (byName.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == message && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            byName[key] = found;
            return found;
        }

        /// <summary>
        /// Calls the message on the component if its class has it (any access). An exception is
        /// logged and the frame goes on; a returned IEnumerator runs as a coroutine, as Unity.
        /// </summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = FindMessage(c.GetType(), message, args.Length);
            if (m == null)
            {
                return;
            }
            object result;
            try
            {
                result = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception ex)
            {
                LogException(ex);
                return;
            }
            if (result is IEnumerator routine && c is MonoBehaviour mb && !mb.destroyed)
            {
                mb.StartCoroutine(routine);
            }
        }

        internal static void LogException(Exception ex)
        {
            // Only the exception's type, its message and the first line of its stack trace are
            // logged; Unity logs the whole stack trace of an exception thrown from a script
            // message.
            string top = "";
            if (ex.StackTrace != null)
            {
                string[] lines = ex.StackTrace.Split('\n');
                top = lines.Length > 0 ? "\n" + lines[0].TrimEnd() : "";
            }
            Debug.LogError(ex.GetType().Name + ": " + ex.Message + top);
        }

        // ---------------------------------------------------------------- lifecycle

        /// <summary>
        /// Brings the component's state in line with its object: Awake the first time the object
        /// is active, then OnEnable/OnDisable as it becomes (in)active or (dis)abled.
        /// </summary>
        internal static void Sync(Component c)
        {
            GameObject go = c.gameObject;
            if (suppress > 0 || c.destroyed || go.destroyed || go.isAsset)
            {
                return;
            }
            if (!go.activeInHierarchy)
            {
                Deactivate(c);
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.destroyed || go.destroyed)
                {
                    return;
                }
                if (!go.activeInHierarchy)
                {
                    Deactivate(c);
                    return;
                }
            }
            bool enabled = !(c is Behaviour b) || b.enabled;
            if (enabled && !c.enabledState)
            {
                c.enabledState = true;
                Send(c, "OnEnable");
            }
            else if (!enabled && c.enabledState)
            {
                c.enabledState = false;
                Send(c, "OnDisable");
            }
        }

        private static void Deactivate(Component c)
        {
            if (c.enabledState)
            {
                c.enabledState = false;
                Send(c, "OnDisable");
            }
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb);
            }
        }

        /// <summary>Syncs every component of the object and its children, parents first.</summary>
        internal static void SyncTree(GameObject root)
        {
            if (suppress > 0 || root.isAsset)
            {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(root, tree);
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.components.ToArray())
                {
                    Sync(c);
                }
            }
        }

        private static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go._transform.children)
            {
                Collect(child.gameObject, into);
            }
        }

        private static void RunStarts()
        {
            foreach (Component c in ComponentsSnapshot())
            {
                if (c is MonoBehaviour && c.enabledState && !c.started && !c.destroyed)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (Component c in ComponentsSnapshot())
            {
                if (c is MonoBehaviour && c.enabledState && c.started && !c.destroyed)
                {
                    Send(c, message);
                }
            }
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in _coroutines)
            {
                if (co.owner == owner)
                {
                    co.Stop();
                }
            }
        }

        private static void StopCoroutinesOf(GameObject go)
        {
            foreach (Coroutine co in _coroutines)
            {
                if (co.owner.gameObject == go)
                {
                    co.Stop();
                }
            }
        }

        private static bool OwnerGone(Coroutine co)
        {
            GameObject go = co.owner.gameObject;
            return co.owner.destroyed || go.destroyed || !go.activeInHierarchy;
        }

        // Runs the coroutine until it waits for something or ends. A yielded IEnumerator runs nested.
        private static void Advance(Coroutine co)
        {
            while (!co.finished)
            {
                if (co.stack.Count == 0)
                {
                    co.finished = true;
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    co.Stop();
                    return;
                }
                if (co.finished)
                {
                    return;
                }
                if (OwnerGone(co))
                {
                    co.Stop();
                    return;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = yielded;
                co.yieldFrame = frameCount;
                if (yielded is WaitForSeconds w)
                {
                    co.resumeTime = Time.time + w.seconds;
                }
                return;
            }
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitFor;
            if (w is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || co.yieldFrame >= frameCount)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return Time.time >= co.resumeTime;
            }
            if (w is AsyncOperation op)
            {
                return op.isDone;
            }
            if (w is Coroutine other)
            {
                return other.finished;
            }
            return true;
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co.finished)
                {
                    continue;
                }
                if (OwnerGone(co))
                {
                    co.Stop();
                    continue;
                }
                if (Ready(co, endOfFrame))
                {
                    Advance(co);
                }
            }
            _coroutines.RemoveAll(co => co.finished);
        }

        // ---------------------------------------------------------------- Invoke

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            _invokes.Add(new Invocation { target = target, method = method, due = Time.time + delay, frame = frameCount });
        }

        private static void RunInvokes()
        {
            foreach (Invocation inv in _invokes.ToArray())
            {
                if (inv.target.destroyed)
                {
                    _invokes.Remove(inv);
                }
                else if (inv.frame < frameCount && Time.time >= inv.due)
                {
                    _invokes.Remove(inv);
                    Send(inv.target, inv.method);
                }
            }
        }

        // ---------------------------------------------------------------- destruction

        internal static void DestroyLater(Object obj)
        {
            if (!_pendingDestroy.Contains(obj))
            {
                _pendingDestroy.Add(obj);
            }
        }

        private static void RunPendingDestroy()
        {
            while (_pendingDestroy.Count > 0)
            {
                Object[] batch = _pendingDestroy.ToArray();
                _pendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    if (!obj.destroyed)
                    {
                        DestroyNow(obj);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.isAsset)
                {
                    Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                    return;
                }
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.enabledState)
                        {
                            c.enabledState = false;
                            Send(c, "OnDisable");
                        }
                    }
                    StopCoroutinesOf(g);
                }
                Transform p = go._transform._parent;
                if (p != null)
                {
                    p.children.Remove(go._transform);
                }
                // Components are only marked destroyed here, with no OnDestroy message, unlike
                // Unity, which sends OnDestroy to each MonoBehaviour that got Awake when its
                // object is destroyed.
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                    }
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component c)
            {
                if (c.gameObject.isAsset)
                {
                    Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                    return;
                }
                if (c.enabledState)
                {
                    c.enabledState = false;
                    Send(c, "OnDisable");
                }
                if (c is MonoBehaviour mb)
                {
                    StopCoroutines(mb);
                }
                c.gameObject.components.Remove(c);
                // As with whole objects, no OnDestroy is sent to the removed component, where
                // Unity would send it after OnDisable.
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Compact()
        {
            _objects.RemoveAll(go => go.destroyed);
            _components.RemoveAll(c => c.destroyed);
        }

        // ---------------------------------------------------------------- scenes

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            _loads.Add(new SceneLoad { op = op, name = name, frame = frameCount });
            return op;
        }

        // Loading climbs 0.3 a frame and holds at 0.9 until activation is allowed.
        private static void AdvanceLoads()
        {
            foreach (SceneLoad load in _loads)
            {
                if (load.frame < frameCount && load.op.progress < 0.9f)
                {
                    load.op.progress = Math.Min(0.9f, load.op.progress + 0.3f);
                }
            }
        }

        private static void ActivateLoads()
        {
            foreach (SceneLoad load in _loads.ToArray())
            {
                if (load.op.progress >= 0.9f && load.op.allowSceneActivation)
                {
                    _loads.Remove(load);
                    LoadScene(load.name);
                    load.op.progress = 1f;
                    load.op.isDone = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Destroys every scene object, then runs the builder with messages held back; after it,
        /// every component of every active object gets Awake then OnEnable, in creation order.
        /// </summary>
        internal static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                throw new ArgumentException("No scene registered under the name '" + name + "'.");
            }
            foreach (GameObject root in Roots())
            {
                if (!root.destroyed)
                {
                    DestroyNow(root);
                }
            }
            _pendingDestroy.Clear();
            _invokes.RemoveAll(inv => inv.target.destroyed);
            _coroutines.RemoveAll(co => co.finished || co.owner.destroyed);
            Compact();
            activeScene = name;
            suppress++;
            try
            {
                build();
            }
            catch (Exception ex)
            {
                LogException(ex);
            }
            finally
            {
                suppress--;
            }
            foreach (Component c in ComponentsSnapshot())
            {
                Sync(c);
            }
        }

        // ---------------------------------------------------------------- the frame

        internal static void Frame()
        {
            frameCount++;
            Input.BeginFrame();
            Time._time += EngineHost.FrameTime * Time.timeScale;
            Time._unscaledTime += EngineHost.FrameTime;

            RunStarts();
            if (Time.timeScale > 0f)
            {
                _fixedAccum += EngineHost.FrameTime * Time.timeScale;
                int steps = 0;
                while (_fixedAccum >= Time.fixedDeltaTime - 1e-5f && steps < 8)
                {
                    _fixedAccum -= Time.fixedDeltaTime;
                    steps++;
                    Time.inFixedStep = true;
                    try
                    {
                        Broadcast("FixedUpdate");
                        Triggers.Pass();
                    }
                    finally
                    {
                        Time.inFixedStep = false;
                    }
                }
                // At eight steps in one frame the leftover fixed time is dropped; Unity bounds
                // this catch-up through Time.maximumDeltaTime instead of a fixed count of steps.
                if (steps == 8)
                {
                    _fixedAccum = 0f;
                }
            }
            RunStarts();
            Broadcast("Update");
            AdvanceLoads();
            RunCoroutines(false);
            RunInvokes();
            foreach (Component c in ComponentsSnapshot())
            {
                if (c is Animation anim && c.enabledState && !c.destroyed)
                {
                    anim.Advance();
                }
            }
            EngineHost.RaiseAfterUpdate();
            Broadcast("LateUpdate");
            RunCoroutines(true);
            RunPendingDestroy();
            ActivateLoads();
            Compact();
        }

        // ---------------------------------------------------------------- reset

        internal static void Reset()
        {
            foreach (GameObject go in _objects)
            {
                MarkDestroyed(go);
            }
            foreach (GameObject go in _assets)
            {
                MarkDestroyed(go);
            }
            _objects.Clear();
            _components.Clear();
            _assets.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _pendingDestroy.Clear();
            _loads.Clear();
            scenes.Clear();
            Resources.assets.Clear();
            Triggers.Clear();
            suppress = 0;
            frameCount = 0;
            activeScene = "";
            _fixedAccum = 0f;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
        }
    }
}
