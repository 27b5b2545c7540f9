/*
 * Defines the JsonUtility-based string provider that every SurrogatedSerializationProcessor uses,
 * and a Transform processor that keeps the base behaviour unchanged.
 */
using UnityEngine;
using Fentaza.Dreamscapes.Environment;
using System.Runtime.Serialization.Formatters.Binary;

public class JsonUtilitySerialization : ISerializationProvider<string>
{
    public JsonUtilitySerialization() : base()
    {
    }

    #region ISerializationProvider implementation

    public T Deserialize<T>(string input)
    {
        // JsonUtility reads and writes only fields Unity can serialize; properties are ignored.
        return JsonUtility.FromJson<T>(input);
    }

    public string Serialize<T>(T input)
    {
        return JsonUtility.ToJson(input);
    }

    #endregion
}

public class UnityTransformProcessor : SurrogatedSerializationProcessor<Transform, UnityTransformSurrogate>
{
    public UnityTransformProcessor() : base()
    {
    }
}
