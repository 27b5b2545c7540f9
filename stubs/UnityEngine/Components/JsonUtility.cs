// Stand-in for UnityEngine.JsonUtility: JSON of Unity-serializable fields, through Newtonsoft.Json.
using System;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    /// <summary>
    /// Reads and writes the fields Unity serializes (public or [SerializeField], not [NonSerialized]) with the
    /// engine stand-in's serializer (UnitySerialization.Serializer); an Object reference is written as its name.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
                return "";
            using var writer = new StringWriter();
            using (var json = new JsonTextWriter(writer) { Formatting = prettyPrint ? Formatting.Indented : Formatting.None })
                UnitySerialization.Serializer.Serialize(json, obj);
            return writer.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            if (typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            using var reader = new JsonTextReader(new StringReader(json));
            return UnitySerialization.Serializer.Deserialize(reader, type);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json) || objectToOverwrite == null)
                return;
            using var reader = new JsonTextReader(new StringReader(json));
            UnitySerialization.Serializer.Populate(reader, objectToOverwrite);
        }
    }
}
