// Part of the console host (a plain stand-in for the Unity player): fills the serialized fields that
// a scene file would fill with blank placeholders named after the field.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Placeholders
{
    /// <summary>
    /// Gives every null serialized field of the component a blank placeholder: a child object with
    /// that component, a blank asset, or an empty list.
    /// </summary>
    public static void Fill(Component owner)
    {
        for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                {
                    continue;
                }
                if (field.GetValue(owner) == null)
                {
                    object value = Blank(field.FieldType, field.Name, owner.transform);
                    if (value != null)
                    {
                        field.SetValue(owner, value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A blank value of the type, named after the field, under parent; null for a type a scene
    /// does not serialize.
    /// </summary>
    public static object Blank(Type type, string name, Transform parent)
    {
        if (type == typeof(GameObject))
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            return go;
        }
        if (type == typeof(Transform) || typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type.Assembly != typeof(Placeholders).Assembly && type.Assembly.GetName().Name != "Game")
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            object component = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
            if (component is InputField input)
            {
                // An input field shows what is typed in its child Text, as Unity's default one does.
                input.textComponent = (Text)Blank(typeof(Text), "Text", go.transform);
            }
            return component;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
        {
            // A material is made from a shader; a blank one has none.
            UnityEngine.Object asset = type == typeof(Material) ? new Material((Shader)null) : (UnityEngine.Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
        if (type.IsArray)
        {
            return Array.CreateInstance(type.GetElementType(), 0);
        }
        if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
        {
            return Activator.CreateInstance(type);
        }
        return null;
    }
}
