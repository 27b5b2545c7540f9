/// <summary>
/// A serializable stand-in for an object of type T: SetSerializedData reads the object's values, GetSerializedData
/// writes them back onto an object.
/// </summary>
public interface ISurrogateClass<T>
{
    void GetSerializedData(T obj);

    void SetSerializedData(T input);
}
