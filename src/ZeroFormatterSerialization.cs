/*
 * Four more string or byte providers behind the same ISerializationProvider interface:
 * ZeroFormatter bytes, Json.NET BSON carried as Base64 text, BinaryFormatter bytes, and plain
 * Json.NET text. The two string providers share their interface with the JsonUtility provider, and
 * the two byte providers share the byte-array form. Each serialize and deserialize pair is meant
 * to be used together, since the formats differ: BSON text is Base64 and not JSON.
 */
using System.Linq;
using System;
using UnityEngine;
using ZeroFormatter;
using Fentaza.Dreamscapes.Environment;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class ZeroFormatterSerialization : ISerializationProvider<byte[]>
{
    public ZeroFormatterSerialization() : base()
    {
    }

    #region ISerializationProvider implementation

    public T Deserialize<T>(byte[] input)
    {
        // ZeroFormatter needs T to be a type it can format.
        return ZeroFormatterSerializer.Deserialize<T>(input);
    }

    public byte[] Serialize<T>(T input)
    {
        return ZeroFormatterSerializer.Serialize<T>(input);
    }

    #endregion
}

public class BsonNetSerialization : ISerializationProvider<string>
{
    public BsonNetSerialization() : base()
    {
    }

    #region ISerializationProvider implementation

    public T Deserialize<T>(string input)
    {
        T deserializedObject;

        // Input must be Base64, as Serialize produces; other text makes FromBase64String throw a
        // FormatException.
        byte[] inputData = Convert.FromBase64String(input);
        using (MemoryStream ms = new MemoryStream(inputData))
        {
            // The reader treats the root as a BSON document, matching what BsonWriter writes for
            // an object.
            BsonReader bsonReader = new BsonReader(ms);
            JsonSerializer serializer = new JsonSerializer();
            deserializedObject = serializer.Deserialize<T>(bsonReader);
        }

        return deserializedObject;
    }

    public string Serialize<T>(T input)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            BsonWriter bsonWriter = new BsonWriter(ms);
            JsonSerializer serializer = new JsonSerializer();
            // Properties that would loop back into an object already being written are skipped
            // instead of raising an error.
            serializer.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            serializer.Serialize(bsonWriter, input);
            // The BSON bytes are Base64-encoded so that they fit the string-based interface.
            return Convert.ToBase64String(ms.ToArray());
        }
    }

    #endregion
}

public class BinarySerialization : ISerializationProvider<byte[]>
{
    public BinarySerialization() : base()
    {
    }

    #region ISerializationProvider implementation

    public T Deserialize<T>(byte[] input)
    {
        using (MemoryStream memStream = new MemoryStream())
        {
            BinaryFormatter binaryFmt = new BinaryFormatter();
            // The bytes are copied into the stream, and it is rewound to the start so Deserialize
            // reads from the first byte.
            memStream.Write(input, 0, input.Length);
            memStream.Seek(0, SeekOrigin.Begin);

            object deserializedObject = binaryFmt.Deserialize(memStream);
            // The cast throws InvalidCastException if the stored object is not a T.
            return (T) deserializedObject;
        }
    }

    public byte[] Serialize<T>(T input)
    {
        if (input == null)
        {
            // Null input yields a null byte array instead of a serialized null.
            return null;
        }

        BinaryFormatter bf = new BinaryFormatter();
        using (MemoryStream ms = new MemoryStream())
        {
            // BinaryFormatter needs every type in the object graph to be marked Serializable.
            bf.Serialize(ms, input);
            return ms.ToArray();
        }
    }

    #endregion
}

public class JsonNetSerialization : ISerializationProvider<string>
{
    public JsonNetSerialization() : base()
    {
    }

    #region ISerializationProvider implementation

    public T Deserialize<T>(string input)
    {
        // Json.NET works on public properties and fields, unlike JsonUtility's field-only rules.
        return JsonConvert.DeserializeObject<T>(input);
    }

    public string Serialize<T>(T input)
    {
        return JsonConvert.SerializeObject(input);
    }

    #endregion
}
