/*
 * Generic base for converting a T to and from its surrogate U. Going out, a fresh U is made
 * through the new() constraint and filled by U.SetSerializedData. Coming back, U.GetSerializedData
 * writes onto an existing T. The string forms pass through a JsonUtilitySerialization provider, so
 * U must be a type JsonUtility can handle.
 */
using System;

/// <summary>
/// This is an abstract implementation class for ISerializationProcessor that contains common
/// fields and functions for any SerializationProcessor.
/// </summary>
public abstract class SurrogatedSerializationProcessor<T, U> : ISurrogatedSerializationProcessor<T, U> where U : ISurrogateClass<T>, new()
{
    public Type serializedType;
    /// <summary>
    /// Each processor instance has its own provider, fixed to JsonUtility; subclasses cannot
    /// replace it.
    /// </summary>
    private ISerializationProvider<string> serializationProvider = new JsonUtilitySerialization();

    protected SurrogatedSerializationProcessor()
    {
        // Recorded once, so GetProcessedType reports typeof(T) for every subclass.
        serializedType = typeof(T);
    }

    #region ISerializationProcessor<T,U> implementation

    public Type GetProcessedType()
    {
        return serializedType;
    }

    public virtual U SerializeToSurrogateObject(T input)
    {
        U tempObject = new U();
        tempObject.SetSerializedData(input);
        return tempObject;
    }

    public virtual string SerializeToString(T input)
    {
        U tempObject = new U();
        tempObject.SetSerializedData(input);
        return serializationProvider.Serialize<U>(tempObject);
    }

    public virtual U Deserialize(string input)
    {
        return serializationProvider.Deserialize<U>(input);
    }

    public virtual void DeserializeToObject(string input, T obj)
    {
        // Deserializes into a new surrogate, then applies it onto the caller's existing object
        // rather than creating a new T.
        U surrogateObject = serializationProvider.Deserialize<U>(input);
        surrogateObject.GetSerializedData(obj);
    }

    public virtual void ConvertFromSurrogateObject(U surrogate, T obj)
    {
        surrogate.GetSerializedData(obj);
    }

    #endregion
}
