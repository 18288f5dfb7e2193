// Part of a plain stand-in for the Unity engine: the copy behind Object.Instantiate, so the game's scripts run under .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies a whole GameObject tree: the serialized fields of every game component and every field
    /// of the engine's own (through the class hierarchy); references into the copied tree point at the copies (also inside lists and
    /// arrays, which are copied); other references stay. Event objects (UnityEvent) keep only their
    /// persistent listeners, on the copied targets, as runtime listeners are not copied in Unity.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool withParent)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            if (source == null && original is Component comp)
            {
                source = comp.gameObject;
            }
            if (source == null)
            {
                return CloneAsset(original);
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            PlayerLoop.suppress++;
            try
            {
                copy = CloneTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component from && !(from is Transform))
                    {
                        CopyFields(from, pair.Value, from.GetType(), map);
                    }
                }
                if (withParent && parent != null)
                {
                    copy._transform.SetParent(parent, false);
                }
                else
                {
                    copy._transform.localPosition = source._transform.position;
                    copy._transform.localRotation = source._transform.rotation;
                }
                if (copy._transform._parent != null && copy._transform._parent.gameObject.isAsset)
                {
                    PlayerLoop.MarkAsset(copy);
                }
            }
            finally
            {
                PlayerLoop.suppress--;
            }
            PlayerLoop.SyncTree(copy);
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.layer = source.layer;
            go.tag = source.tag;
            go.SetActive(source.activeSelf);
            map[source] = go;
            Transform st = source._transform;
            if (st.GetType() != typeof(Transform))
            {
                go.AddComponent(st.GetType());
            }
            Transform t = go._transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            map[st] = t;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform child in st.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy._transform._parent = t;
                t.children.Add(childCopy._transform);
            }
            return go;
        }

        // A Material, Sprite, ScriptableObject... on its own: a copy of its fields.
        private static Object CloneAsset(Object original)
        {
            Object copy;
            if (original is Material m)
            {
                copy = new Material(m);
            }
            else
            {
                // No constructor or field initializer runs here, so every field that the filter in
                // CopyFields skips stays zero or null, unlike Unity, whose copy keeps their
                // initial values.
                copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
                CopyFields(original, copy, original.GetType(), new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
            }
            copy.destroyed = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Cloner).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // A game script's copy keeps only what Unity serializes; the rest stays as its
                    // constructor left it.
                    if (!engineType && (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                    {
                        continue;
                    }
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            }
        }

        private static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(MapElement(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    // Items that are not mapped objects are not copied themselves, so a
                    // [Serializable] class item stays shared with the original, where Unity copies
                    // it by value.
                    list.Add(MapElement(item, map));
                }
                return list;
            }
            if (IsUnityEvent(type))
            {
                Events.UnityEventBase copy = (Events.UnityEventBase)Activator.CreateInstance(type, true);
                ((Events.UnityEventBase)value).CopyPersistentCalls(copy, target => Map(target, map));
                return copy;
            }
            // Any other reference, such as an instance of a plain [Serializable] class or a
            // Dictionary, comes back as the same object, so the original and the copy share it;
            // Unity gives the copy its own instance of a serializable class and does not copy a
            // Dictionary at all.
            return value;
        }

        private static object MapElement(object item, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (item is Object o && map.TryGetValue(o, out mapped))
            {
                return mapped;
            }
            return item;
        }

        private static bool IsUnityEvent(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.FullName == "UnityEngine.Events.UnityEventBase")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
