/// <summary>
/// A serialization processor that stores objects of type T through surrogates of type U.
/// </summary>
public interface ISurrogatedSerializationProcessor<T, U>
{
}
