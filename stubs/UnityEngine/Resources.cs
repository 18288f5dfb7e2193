// Part of a plain stand-in for the Unity engine (UnityEngine.Resources), so the game's scripts run under .NET.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The assets the host registered by path (EngineHost.RegisterResource); null for any other path.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>The asset at path if it is of that type, or the component of that type on it.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (!assets.TryGetValue(path, out asset) || asset == null)
            {
                return null;
            }
            if (systemTypeInstance.IsInstanceOfType(asset))
            {
                return asset;
            }
            GameObject go = asset as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                foreach (Component c in go.components)
                {
                    if (systemTypeInstance.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }
    }
}
