// Part of a plain stand-in for Unity (the rules of Unity's serializer, for JsonUtility): reads a
// field for Newtonsoft.Json the way Unity writes it, never as null.
using System;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Reads a field the way Unity writes it: a null string as "", a null array or List as an empty one.
    /// </summary>
    internal sealed class NoNullValueProvider : IValueProvider
    {
        private readonly IValueProvider m_Inner;
        private readonly Type m_Type;

        public NoNullValueProvider(IValueProvider inner, Type type)
        {
            m_Inner = inner;
            m_Type = type;
        }

        public object GetValue(object target)
        {
            object value = m_Inner.GetValue(target);
            if (value != null)
            {
                return value;
            }
            if (m_Type == typeof(string))
            {
                return "";
            }
            if (m_Type.IsArray)
            {
                return Array.CreateInstance(m_Type.GetElementType(), 0);
            }
            return Activator.CreateInstance(m_Type);
        }

        public void SetValue(object target, object value)
        {
            m_Inner.SetValue(target, value);
        }
    }
}
