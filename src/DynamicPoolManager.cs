using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// Object pools by prefab, their objects made through the container (so they are injected) under
/// this object. A spawned object is taken from the free ones; when none is free the pool makes one
/// more, or, for an Oldest pool, takes back the one out longest that has switched itself off (an effect
/// that has played), so that nothing still running (a blast going off) is cut short.
/// </summary>
public class DynamicPoolManager : MonoBehaviour
{
    [Inject] private DiContainer _container;

    private class Pool
    {
        public PoolExpandMethods expand;
        public readonly List<DynamicPoolObject> free = new List<DynamicPoolObject>();
        public readonly List<DynamicPoolObject> used = new List<DynamicPoolObject>();
    }

    private readonly Dictionary<GameObject, Pool> pools = new Dictionary<GameObject, Pool>();

    /// <summary>
    /// Makes size objects ahead; adding a pool again only adds objects up to the new size.
    /// </summary>
    public void AddNewPool(GameObject prefab, int size, PoolExpandMethods expand = PoolExpandMethods.OneAtATime)
    {
        if (prefab == null) return;
        Pool pool = GetPool(prefab);
        pool.expand = expand;
        while (pool.free.Count + pool.used.Count < size)
        {
            pool.free.Add(Make(prefab));
        }
    }

    public GameObject SpawnObject(GameObject prefab, Vector3 position)
    {
        if (prefab == null) return null;
        Pool pool = GetPool(prefab);
        DynamicPoolObject obj;
        if (pool.free.Count > 0)
        {
            obj = pool.free[0];
            pool.free.RemoveAt(0);
        }
        else if (pool.expand == PoolExpandMethods.Oldest && pool.used.Exists(o => !o.gameObject.activeSelf))
        {
            obj = pool.used.Find(o => !o.gameObject.activeSelf);
            pool.used.Remove(obj);
        }
        else
        {
            obj = Make(prefab);
        }
        pool.used.Add(obj);
        obj.transform.position = position;
        obj.gameObject.SetActive(true);
        return obj.gameObject;
    }

    public void DespawnObject(DynamicPoolObject obj)
    {
        Pool pool;
        if (obj == null || !pools.TryGetValue(obj.prefab, out pool) || !pool.used.Remove(obj)) return;
        obj.gameObject.SetActive(false);
        pool.free.Add(obj);
    }

    private Pool GetPool(GameObject prefab)
    {
        Pool pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new Pool();
            pools[prefab] = pool;
        }
        return pool;
    }

    private DynamicPoolObject Make(GameObject prefab)
    {
        GameObject made = _container.InstantiatePrefab(prefab);
        made.transform.SetParent(transform, true);
        made.SetActive(false);
        DynamicPoolObject obj = made.GetComponent<DynamicPoolObject>() ?? made.AddComponent<DynamicPoolObject>();
        obj.manager = this;
        obj.prefab = prefab;
        return obj;
    }
}
