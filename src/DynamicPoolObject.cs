using UnityEngine;

/// <summary>
/// Marks an object made by a DynamicPoolManager; DespawnPoolObject hands it back.
/// </summary>
public class DynamicPoolObject : MonoBehaviour
{
    public DynamicPoolManager manager;
    public GameObject prefab;

    public void DespawnPoolObject()
    {
        manager.DespawnObject(this);
    }
}
