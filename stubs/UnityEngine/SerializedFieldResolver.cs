// Part of a plain stand-in for Unity (the rules of Unity's serializer, for JsonUtility): tells
// Newtonsoft.Json to write and read the fields Unity serializes and nothing else.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// A field is serialized when it is an instance field that is neither readonly nor
    /// [NonSerialized], is public or marked [SerializeField], and holds a type Unity serializes: a
    /// primitive, a string, an enum, one of the engine's structs (Vector3, Color...), a
    /// [Serializable] class or struct, or an array or List of those. Base-class fields come first.
    /// Properties are never serialized. A field holding an engine Object is left out: Unity writes
    /// only its instance id, which means nothing outside the running engine. Unity writes no nulls:
    /// a null string is written as "", a null array or List as [].
    /// </summary>
    internal sealed class SerializedFieldResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            List<Type> chain = new List<Type>();
            for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            List<MemberInfo> members = new List<MemberInfo>();
            foreach (Type t in chain)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (FieldInfo field in t.GetFields(flags))
                {
                    if (IsSerialized(field))
                    {
                        members.Add(field);
                    }
                }
            }
            return members;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            FieldInfo field = (FieldInfo)member;
            property.Readable = true;
            property.Writable = true;
            property.Ignored = false;
            if (field.FieldType == typeof(string) || IsList(field.FieldType))
            {
                property.ValueProvider = new NoNullValueProvider(property.ValueProvider, field.FieldType);
            }
            return property;
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
            {
                return false;
            }
            Type type = field.FieldType;
            if (IsList(type))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                return !IsList(element) && IsSerializableType(element);
            }
            return IsSerializableType(type);
        }

        private static bool IsList(Type type)
        {
            return (type.IsArray && type.GetArrayRank() == 1)
                || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
        }

        private static bool IsSerializableType(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                return false;
            }
            if (type.IsValueType && type.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            return type.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(type);
        }
    }
}
