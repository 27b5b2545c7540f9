/*
 * A base class for databases that load assets from Resources by id and cache them. The first
 * request for an id loads "<FolderName>/<id>"; for example, folder "Cinematics" and id "q1" load
 * "Cinematics/q1". Later requests are answered from the cache.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using UnityEngine;
using UnityEngine.Assertions;

public abstract class ResourcesDatabase<T, U> : ScriptableObject, IBaseDatabase<T, U>
    where T : ScriptableObject, IResourcesDataModel<U>
{
    public AssetPathHolder ResourceFolder;

    /// <summary>
    /// Created on the first lookup, so it starts null.
    /// </summary>
    public OrderedDictionary cache;

    public T GetItemById(string id)
    {
        if (cache == null)
        {
            cache = new OrderedDictionary();
        }

        T retData;
        if (cache.Contains(id))
        {
            retData = cache[id] as T;
        }
        else
        {
            retData = Resources.Load<T>($"{ResourceFolder.FolderName}/{id}");
            // The load result is cached even when it is null. A missing asset keeps returning null
            // without another load attempt.
            cache.Add(id, retData);
        }

        return retData;
    }

    public T AddData(string id, U data)
    {
        return default(T);
    }

    public void RemoveData(string id)
    {

    }
}
