/// <summary>
/// A database of T by id, whose items are made from U data.
/// </summary>
public interface IBaseDatabase<T, U>
{
    T GetItemById(string id);

    T AddData(string id, U data);

    void RemoveData(string id);
}
