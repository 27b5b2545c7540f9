/*
 * Controls a decoration layer on a grid cell that is destroyed in stages. Its data forms a chain
 * through nextGridDecoration. Each successful TryDestroyDecoration spawns a goal pop, fires the
 * despawn signals and an explosion effect, then advances to the next data and its sprite. The
 * object is destroyed once the chain runs out. GetAllPossibleExplosionEffect walks the same chain
 * so effect pools can be sized in advance, and MoveToTargetPosition slides the object at the
 * board's tile speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Fentaza.Dreamscapes;
using Zenject;
using static Fentaza.Dreamscapes.MatchThreeSignal;

public class GridDecoration : MonoBehaviour
{
    #region Injection
    
    [Inject] private GoalObjectPool _goalObjectPool;
    [Inject] protected GoalObjectSignal _tileDespawnedSignal;
    [Inject] private MatchThreeObjectDespawnedSignal matchThreeObjectDespawnedSignal;
    [Inject(Id = "DynamicPoolExplosion")] private DynamicPoolManager _dynamicPoolManager;
    [Inject] private MatchThreeSetting _matchThreeSetting;
    
    #endregion

    public  GridDecorationData gridDecorationData { get; private set; }

    protected GridDecorationEntityData gridDecorationEntityData;
    protected SpriteRenderer spriteRenderer;
    protected GridTile grid;
    
    public bool IsDestroyable
    {
        get
        {
            // Without data, a decoration counts as not destroyable.
            if (gridDecorationData != null)
            {
               return gridDecorationData.destroyable;
            }
            
            return false;
        }
    }

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void SetGrid(GridTile grid)
    {
        this.grid = grid;
    }

    public void SetGridDecorationEntityData(GridDecorationEntityData gded)
    {
        gridDecorationEntityData = gded;
        // A non-decoration asset casts to null, which clears the sprite.
        SetGridDecorationData(gded.entityData as GridDecorationData);
    }

    public void SetGridDecorationData(GridDecorationData gdd)
    {
        gridDecorationData = gdd;
        if (gdd != null)
        {
            spriteRenderer.sprite = gdd.Sprite;
        }
        else
        {
            spriteRenderer.sprite = null;
        }
    }
    
    public bool TryDestroyDecoration()
    {
        if (gridDecorationData != null && gridDecorationData.destroyable)
        {
            _goalObjectPool.Respawn(transform, gridDecorationData);
            _tileDespawnedSignal.Fire(gridDecorationData);
            matchThreeObjectDespawnedSignal.Fire(gridDecorationData);
            SpawnExplosionEffect();
            SetGridDecorationData(gridDecorationData.nextGridDecoration);
            // True is returned only when the last stage is removed. Earlier stages and refused
            // attempts return false.
            if (gridDecorationData == null)
            {
                // The object stays for 2 seconds before it is destroyed rather than vanishing at
                // once.
                Destroy(gameObject, 2f);
                return true;
            }
        }
        
        return false;
    }
    
    public void SpawnExplosionEffect()
    {
        // The entity data's ExplosionPrefab is used for every stage, while the list below collects
        // each stage's particleExplosionPrefab.
        _dynamicPoolManager.SpawnObject(gridDecorationEntityData.ExplosionPrefab, transform.position);
    }

    public List<GameObject> GetAllPossibleExplosionEffect()
    {
        List<GameObject> explosionEffects = new List<GameObject>();
        var currGridDecorationData = gridDecorationData;
        // The do-while includes the current stage, so a chain A to B gives [A's effect, B's
        // effect].
        do
        {
            explosionEffects.Add(currGridDecorationData.particleExplosionPrefab);
            currGridDecorationData = currGridDecorationData.nextGridDecoration;
        } while (currGridDecorationData != null);

        return explosionEffects;
    }
    
    public virtual void MoveToTargetPosition(Vector3 targetPosition)
    {
        StartCoroutine(Coroutine_MoveToPosition(targetPosition));
    }
    
    protected virtual IEnumerator Coroutine_MoveToPosition(Vector3 targetPosition)
    {
        // Only x and y are compared. Movement stops within 0.1 units, then the position snaps
        // exactly to the target.
        while (Vector2.Distance(this.transform.position, targetPosition) > 0.1f)
        {
            transform.position = Vector3.MoveTowards(this.transform.position, targetPosition, _matchThreeSetting.tileSpeed * Time.deltaTime);
            yield return null;
        }

        transform.position = targetPosition;
    }
}
