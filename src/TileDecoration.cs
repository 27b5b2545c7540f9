/*
 * Represents a decoration on a tile that loses one hit point per hit. Setup copies the entity's Hp
 * and picks the front and back sprites from the asset entry at index hp-1. It also moves the
 * decoration in depth by its layer index and installs the animator. Despawn applies a hit unless
 * an explosive caused it and the data refuses explosives. A hit fires the despawn signal and the
 * explosion for the current hp before lowering it. At zero hp the decoration fires the goal signal
 * and destroys itself; otherwise it plays Hit and refreshes its sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using Fentaza.Dreamscapes;
using Zenject;
using static Fentaza.Dreamscapes.MatchThreeSignal;

public class TileDecoration : MonoBehaviour
{
    #region injections
    
    [Inject(Id = "DynamicPoolExplosion")] private DynamicPoolManager _dynamicPoolManager;
    [Inject] protected GoalObjectSignal goalObjectDespawned;
    [Inject] private MatchThreeObjectDespawnedSignal matchThreeObjectDespawnedSignal;
    
    #endregion

    private int _hp;

    [SerializeField] private SpriteRenderer frontSpriteRenderer;
    [SerializeField] private SpriteRenderer backSpriteRenderer;
    [HideInInspector] public TileDecorationEntityData TileDecorationEntityData;
    public Animator animator;

    public TileDecorationData tileDecorationData
    {
        // This reads through TileDecorationEntityData, so that field must be set before any use.
        get { return TileDecorationEntityData.TileDecorationData; }
    }

    public void SetTileDecorationEntityData(TileDecorationEntityData tileDecorationEntityData, int index)
    {
        TileDecorationEntityData = tileDecorationEntityData;
        _hp = tileDecorationEntityData.Hp;
        if (_hp > 0)
        {
            if (frontSpriteRenderer != null)
            {
                // Sprites are indexed by hp-1, so hp 3 uses tileDecorationAssetData[2] and the
                // array needs at least Hp entries.
                frontSpriteRenderer.sprite = tileDecorationData.tileDecorationAssetData[_hp - 1].tileDecorationFrontSprite;
            }

            if (backSpriteRenderer != null)
            {
                backSpriteRenderer.sprite = tileDecorationData.tileDecorationAssetData[_hp - 1].tileDecorationBackSprite;
            }
            
            Vector3 zOffset = Vector3.zero;
            // Each layer index moves the decoration 0.1 further along negative z, so index 2
            // shifts it by -0.2. Because it uses +=, repeated calls add up.
            zOffset.z = -0.1f * index;
            transform.localPosition += zOffset;
        }

        if (tileDecorationData != null && tileDecorationData.tileDecorationAnimator != null)
        {
            animator.runtimeAnimatorController = tileDecorationData.tileDecorationAnimator;
            animator.Rebind();
            animator.Update(Time.deltaTime);
        }
    }

    public void SetSortingLayer(int index)
    {
        // The back is drawn two orders below the front. For index 10, back is 8 and front is 10.
        backSpriteRenderer.sortingOrder = index - 2;
        frontSpriteRenderer.sortingOrder = index;
    }
    
    private void RefreshSprite()
    {
        if (tileDecorationData != null && _hp > 0)
        {
            if (frontSpriteRenderer != null)
                frontSpriteRenderer.sprite = tileDecorationData.tileDecorationAssetData[_hp - 1].tileDecorationFrontSprite;
            if (backSpriteRenderer != null)
                backSpriteRenderer.sprite = tileDecorationData.tileDecorationAssetData[_hp - 1].tileDecorationBackSprite;
        }
    }
    
    public bool Despawn(TileEntityData despawner)
    {
        // Only explosive despawners can be refused; a null or non-explosive despawner always lands
        // a hit.
        if (despawner != null && despawner is ExplosiveTileEntityData && !tileDecorationData.destroyableByExplosive)
        {
            return false;
        }

        if (_hp > 0)
        {
            matchThreeObjectDespawnedSignal.Fire(tileDecorationData);
            // The effect uses the hp before it drops, which matches the 1..hp range listed by
            // GetAllPossibleExplosionEffect.
            SpawnExplosionEffect();
            _hp -= 1;

            if (_hp <= 0)
            {
                goalObjectDespawned.Fire(tileDecorationData);
                Destroy(gameObject);
                // True is returned only on the hit that removes the decoration. It is false when
                // refused, when hp is already zero, or when hp remains.
                return true;
            }
            else
            {
                if (animator != null)
                {
                    animator.SetTrigger("Hit");
                }
                
                RefreshSprite();
            }
        }

        return false;
    }

    public List<GameObject> GetAllPossibleExplosionEffect()
    {
        List<GameObject> explosionEffects = new List<GameObject>();
        // There is one effect per remaining hit point, so hp 2 lists the effects for hp 1 and hp
        // 2.
        for (int i = 1; i <= _hp; i++)
        {
            explosionEffects.Add(tileDecorationData.GetExplosionForHp(i));
        }
        
        return explosionEffects;
    }

    private void SpawnExplosionEffect()
    {
        _dynamicPoolManager.SpawnObject(tileDecorationData.GetExplosionForHp(_hp), transform.position);
    }
}
