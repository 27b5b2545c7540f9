// Stand-in for ZeroFormatter: objects to bytes and back, handed on to Json.NET's BSON with the engine's serialized-field rules.
using System.IO;
using Newtonsoft.Json.Bson;
using UnityEngine;

namespace ZeroFormatter
{
    public static class ZeroFormatterSerializer
    {
        public static byte[] Serialize<T>(T obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BsonWriter(stream)) UnitySerialization.Serializer.Serialize(writer, obj, typeof(T));
                return stream.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] bytes)
        {
            using (var reader = new BsonReader(new MemoryStream(bytes))) return UnitySerialization.Serializer.Deserialize<T>(reader);
        }
    }
}
