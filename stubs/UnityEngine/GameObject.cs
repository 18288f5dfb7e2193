// Part of a plain stand-in for the Unity engine (UnityEngine.GameObject), so the game's scripts run under .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene: a Transform plus components, active or not.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform _transform;
        internal bool isAsset;
        internal readonly long serial;
        private bool _activeSelf = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            serial = PlayerLoop.NextSerial();
            _transform = new Transform();
            _transform.Attach(this);
            components.Add(_transform);
            PlayerLoop.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
        /// others.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is taken as a tag in this stub, while Unity throws for a tag that is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf)
                {
                    return false;
                }
                Transform p = _transform._parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // A destroyed object ignores SetActive silently in this stub, while Unity throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (destroyed || _activeSelf == value)
            {
                return;
            }
            _activeSelf = value;
            PlayerLoop.SyncTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        internal void CollectComponents<T>(List<T> into)
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    into.Add(t);
                }
            }
        }

        /// <summary>Self first, then the children depth first; active objects only, as Unity.</summary>
        /// <summary>
        /// The object's own component, even while it is hidden (the game reads the particles of its
        /// hidden burst effects so), else the first in its active children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in _transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t._parent)
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return ReplaceTransform(type);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            PlayerLoop.Register(c);
            PlayerLoop.Sync(c);
            return c;
        }

        // A RectTransform takes the place of the plain Transform, keeping parent, children and pose.
        private Transform ReplaceTransform(Type type)
        {
            if (type.IsInstanceOfType(_transform))
            {
                return _transform;
            }
            Transform old = _transform;
            Transform t = (Transform)Activator.CreateInstance(type, true);
            t.Attach(this);
            t.localPosition = old.localPosition;
            t.localRotation = old.localRotation;
            t.localScale = old.localScale;
            t._parent = old._parent;
            if (old._parent != null)
            {
                int i = old._parent.children.IndexOf(old);
                old._parent.children[i] = t;
            }
            foreach (Transform child in old.children)
            {
                child._parent = t;
                t.children.Add(child);
            }
            old.children.Clear();
            old._parent = null;
            components[components.IndexOf(old)] = t;
            old.destroyed = true;
            _transform = t;
            return t;
        }

        /// <summary>An active object by name, or by path "A/B" (a leading '/' means from a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/');
            bool fromRoot = name.StartsWith("/");
            int first = fromRoot ? 1 : 0;
            foreach (GameObject go in PlayerLoop.SceneObjectsSnapshot())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go._transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= first; i--)
                {
                    t = t._parent;
                    if (t == null || t.gameObject.name != parts[i])
                    {
                        match = false;
                        break;
                    }
                }
                if (match && (!fromRoot || t._parent == null))
                {
                    return go;
                }
            }
            return null;
        }
    }
}
