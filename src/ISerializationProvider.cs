/// <summary>
/// A serializer whose serialized form is T (a string or bytes).
/// </summary>
public interface ISerializationProvider<T>
{
    U Deserialize<U>(T input);

    T Serialize<U>(U input);
}
