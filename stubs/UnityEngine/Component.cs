// Part of a plain stand-in for the Unity engine (UnityEngine.Component and Behaviour), so the game's scripts run under .NET.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A part attached to a GameObject. Holds the engine's lifecycle state for it.
    /// </summary>
    public class Component : Object
    {
        private GameObject _gameObject;

        internal long serial;
        internal bool awoken;
        internal bool enabledState;
        internal bool started;

        internal void Attach(GameObject go)
        {
            _gameObject = go;
            serial = PlayerLoop.NextSerial();
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject._transform; }
        }

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return _gameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInParent<T>()
        {
            return _gameObject.GetComponentInParent<T>();
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            _gameObject.CollectComponents(list);
            return list.ToArray();
        }
    }

    /// <summary>A component that can be switched on and off.</summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                PlayerLoop.Sync(this);
            }
        }
    }
}
