// Part of a plain stand-in for the Unity engine (UnityEngine.Input, Touch, KeyCode), so the game's scripts run under .NET.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A = 97,
        D = 100,
        W = 119
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// What the host set for the current frame (EngineHost.SetKey/SetTouch/SetMousePosition).
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        internal static Touch? pendingTouch;
        internal static Touch? touch;
        internal static Vector3 _mousePosition;

        public static Vector3 mousePosition
        {
            get { return _mousePosition; }
        }

        public static int touchCount
        {
            get { return touch.HasValue ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || !touch.HasValue)
            {
                throw new System.ArgumentException("Index out of bounds.");
            }
            return touch.Value;
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>True in the frame the key goes down.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key) && !lastKeys.Contains(key);
        }

        // Called at the start of a frame: what the host set becomes the frame's input.
        internal static void BeginFrame()
        {
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            keys.Clear();
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
            touch = pendingTouch;
            pendingTouch = null;
        }

        internal static void Clear()
        {
            pendingKeys.Clear();
            keys.Clear();
            lastKeys.Clear();
            pendingTouch = null;
            touch = null;
            _mousePosition = Vector3.zero;
        }
    }
}
