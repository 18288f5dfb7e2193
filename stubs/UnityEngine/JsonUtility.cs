// Part of a plain stand-in for Unity (UnityEngine.JsonUtility): JSON in Unity's form, written and read
// with Newtonsoft.Json. The fields Unity serializes are the ones kept: public fields and fields marked
// [SerializeField], never properties (see SerializedFieldResolver).
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new SerializedFieldResolver(),
            // A list in the JSON takes the place of the one the object starts with, as in Unity.
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        /// <summary>
        /// The object's serialized fields as JSON; an empty string for null, as in Unity.
        /// </summary>
        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonConvert.SerializeObject(obj, s_Settings);
        }

        /// <summary>
        /// A new T with the fields the JSON names; the others keep T's defaults. An empty string
        /// gives null. As in Unity, no new component or asset (an Object) is made from JSON.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            Type type = typeof(T);
            if (type.IsAbstract || type.IsSubclassOf(typeof(Object)))
            {
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            }
            return JsonConvert.DeserializeObject<T>(json, s_Settings);
        }
    }
}
