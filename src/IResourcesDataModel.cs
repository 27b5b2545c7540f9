/// <summary>
/// A model kept in a ResourcesDatabase, filled from its id and data.
/// </summary>
public interface IResourcesDataModel<T>
{
    void SetData(string id, T data);
}
