using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A database asset that keeps its models by id, each made from its data (the counterpart of ResourcesDatabase, whose
/// models are loaded from Resources).
/// </summary>
public abstract class AssetDbDatabase<T, U> : ScriptableObject, IBaseDatabase<T, U>
    where T : ScriptableObject, IResourcesDataModel<U>
{
    private readonly Dictionary<string, T> items = new Dictionary<string, T>();

    public T GetItemById(string id)
    {
        T item;
        return items.TryGetValue(id, out item) ? item : null;
    }

    /// <summary>
    /// Makes a new model from the data, or fills the one already kept under the id.
    /// </summary>
    public T AddData(string id, U data)
    {
        T item = GetItemById(id);
        if (item == null)
        {
            item = CreateInstance<T>();
            item.name = id;
            items[id] = item;
        }
        item.SetData(id, data);
        return item;
    }

    public void RemoveData(string id)
    {
        items.Remove(id);
    }
}
