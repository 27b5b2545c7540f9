/*
 * Spawns an explosion effect at this object's position from the shared explosion pool. It uses the
 * sibling Tile's own explosion prefab when it has one and otherwise falls back to
 * defaultExplosionPrefab.
 */
using UnityEngine;
using Zenject;

public class ExplosionEffectSpawner : MonoBehaviour
{
    [Inject] private DiContainer _container;
    [Inject(Id = "DynamicPoolExplosion")] private DynamicPoolManager _dynamicPoolManager;
    private Tile tile;
    
    //using Dynamic Pool Manager
    public GameObject defaultExplosionPrefab;
    
    private void Awake()
    {
        // Tile is read from the same GameObject, so Explode needs a Tile component next to this
        // one.
        tile = GetComponent<Tile>();
    }
    
    
    //called when this tile is exploded
    public void Explode()
    {
        GameObject explosionObject = defaultExplosionPrefab;
        if (tile.ExplosionEffectPrefab != null)
        {
            explosionObject = tile.ExplosionEffectPrefab;
        }
        else if(tile.entityBehaviourData != null && tile.entityBehaviourData.entityData != null)
        {
            // This logs an error for a tile that has entity data but no explosion prefab. The
            // default effect is still spawned below.
            Debug.LogError("Null Explosion (Report To Robin) : "+ tile.entityBehaviourData.entityData.name + " "+tile.GetType());
        }
        _dynamicPoolManager.SpawnObject(explosionObject, transform.position);
    }
}
