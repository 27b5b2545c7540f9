/*
 * A bomb tile that matches as the colour stored in its entity data, or as its own kind when no
 * colour is set. Init must run first: it resets the flags, creates the entity data every other
 * member reads and shows the idle effect. On despawn the bomb explodes once, fires the
 * bomb-despawned signal with its analytics source, and then leaves the board. A rainbow fires only
 * the tile-despawned signal. Its blast radius is an ExplosionRadius taken from the dynamic pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// A special bomb tile (area, rainbow, stripe). It matches as its colour; hit, it sets off the blast of its kind
/// (ExplosiveData.explosiveRadiusPrefab) and leaves, except a rainbow, which stays until its blast is over.
/// </summary>
public class ExplosiveTile : Tile
{
    [Inject] private MatchThreeSignal.ExplosiveTileSpawnedSignal _explosiveTileSpawnedSignal;
    [Inject] private MatchThreeSignal.BombDespawnedSignal _bombDespawnedSignal;

    /// <summary>
    /// Shown while the bomb waits on the board.
    /// </summary>
    public GameObject idleEffect;

    public AnalyticsConst.BombSource analytics_bombSource;

    public override bool IsExplosive
    {
        get { return true; }
    }

    public ExplosiveData ExplosiveData
    {
        get { return Kind as ExplosiveData; }
    }

    public ExplosiveTileEntityData ExplosiveEntityData
    {
        get { return entityBehaviourData as ExplosiveTileEntityData; }
    }

    public override TileData tileData
    {
        get { return ExplosiveEntityData != null && ExplosiveEntityData.tileColor != null ? ExplosiveEntityData.tileColor : Kind; }
    }

    protected override void InitBool()
    {
        base.InitBool();
        // Init calls InitBool, so a source set by SetToClownCreatedExplosive before Init is
        // overwritten with MATCH.
        analytics_bombSource = AnalyticsConst.BombSource.MATCH;
    }

    public override Tile Init(TileData td)
    {
        InitBool();
        SetTileEntityData(new ExplosiveTileEntityData(td));
        SpawnExplosiveIdleEffect();
        return this;
    }

    /// <summary>
    /// Only the kinds that need a colour take one.
    /// </summary>
    public void SetColorTile(TileData color)
    {
        if (ExplosiveData.requireColor)
        {
            ExplosiveEntityData.tileColor = color;
            RefreshColorTile();
        }
    }

    public override void SetTileData(TileData td)
    {
        // Colour changes route through SetColorTile, so a kind with requireColor false ignores
        // them.
        SetColorTile(td);
    }

    public void SetMatchIdleAnimation(bool enabled)
    {
        tileFrameAnimator.SetMatchIdleAnimation(enabled);
    }

    public void SetToClownCreatedExplosive()
    {
        analytics_bombSource = AnalyticsConst.BombSource.CLOWN;
    }

    public void FireBombSpawnedEvent()
    {
        _explosiveTileSpawnedSignal.Fire(this);
    }

    protected void SpawnExplosiveIdleEffect()
    {
        if (idleEffect != null)
        {
            idleEffect.SetActive(true);
        }
    }

    public override void Despawn(TileEntityData despawner, bool selfOnly, bool force = false, bool disappear = true, NeighbourDirection matchDirection = NeighbourDirection.SELF, Tile swapPair = null)
    {
        // A missing grid, an earlier explosion, or an unforced despawn of a decorated tile falls
        // back to the ordinary tile despawn.
        if (grid == null || isExploded || (!force && HasDecoration()))
        {
            base.Despawn(despawner, selfOnly, force, disappear, matchDirection, swapPair);
            return;
        }
        // This is set before Explode, so a despawn that reaches this tile again during its own
        // blast takes the base path instead of exploding twice.
        isExploded = true;
        _bombDespawnedSignal.Fire(default(AnalyticsConst.BombType), analytics_bombSource);
        Explode(despawner, swapPair, null);
        if (ExplosiveData.explosiveType == ExplosiveType.RAINBOW)
        {
            _tileDespawnedSignal.Fire(this, despawner);
        }
        else
        {
            Leave(despawner, true, disappear);
        }
    }

    public override List<ExplosionRadius> GetBaseBombRadius()
    {
        // The pool can hand back a radius object that was used before, so ReInit runs on every
        // spawn.
        ExplosionRadius radius = _dynamicPoolManager.SpawnObject(ExplosiveData.explosiveRadiusPrefab, transform.position).GetComponent<ExplosionRadius>();
        radius.ReInit();
        return new List<ExplosionRadius> { radius };
    }
}
