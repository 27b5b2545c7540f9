/*
 * Creates pooled explosion effects ahead of time, as a system run through BaseSystem.Execute. It
 * sizes pools for the level's random tiles from the number of cells that pass IsMoveAble(true,
 * true). It adds fixed-size pools for every explosive asset. Finally it counts the explosion
 * prefabs used by tiles, grid decorations and tile decorations on the board and adds one pool per
 * distinct prefab, sized by its count.
 */
using Fentaza.Dreamscapes;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

[System.Serializable]
public class MatchThreeExplosionPoolIniator : BaseSystem
{
    #region private Injects

    [Inject(Id = "DynamicPoolExplosion")] private DynamicPoolManager _dynamicPoolManager;
    [Inject] private LevelData _levelData;
    [Inject] private MatchThreeBoard _matchThreeBoard;
    [Inject] private MatchThreeAssets _matchThreeAssets;

    #endregion

    /// <summary>
    /// This maps each effect prefab to the number of instances the board could need and is rebuilt
    /// on every run.
    /// </summary>
    private Dictionary<GameObject, int> optimizedExplosionCount;
    
    protected override void ExecuteSystem()
    {
        InitPool();
    }

    #region POOLING

    private void InitPool()
    {
        
        optimizedExplosionCount = new Dictionary<GameObject, int>();
        
        int fillableTile = 0;
        _matchThreeBoard.ExecuteActionOnAllGrid(obj =>
        {
            if (obj.IsMoveAble(true, true))
                fillableTile++;
        });

        if (fillableTile > 0)
        {
            var randomTilesCount = _levelData.RandomTilesList.Count;
            // Fillable cells are shared evenly among the random tiles. With 60 cells and 4 tiles
            // each gets 15, and integer division drops any remainder, so 62 cells also give 15.
            var refillTileSize = fillableTile / randomTilesCount;
            for (var i = 0; i < randomTilesCount; i++)
            {
                // A Limit of -1 uses the shared size with Oldest expansion. Any other value uses
                // its own limit with OneAtATime expansion.
                if (_levelData.RandomTilesList[i].Limit == -1)
                    _dynamicPoolManager.AddNewPool(_levelData.RandomTilesList[i].TileData.matchExplosionPrefab, refillTileSize, PoolExpandMethods.Oldest);
                else
                    _dynamicPoolManager.AddNewPool(_levelData.RandomTilesList[i].TileData.matchExplosionPrefab, _levelData.RandomTilesList[i].Limit, PoolExpandMethods.OneAtATime);
            }
        }
        int explodableTileCount = _matchThreeAssets.explosives.Count;
        // Each explosive gets eight instances of its match effect and eight of its radius effect,
        // whatever the board holds.
        int explosionSize = 8;
        int totalExplosibleTile = 8;
        for (int i = 0; i < explodableTileCount; i++)
        {
            _dynamicPoolManager.AddNewPool(_matchThreeAssets.explosives[i].matchExplosionPrefab, totalExplosibleTile, PoolExpandMethods.Oldest);
            _dynamicPoolManager.AddNewPool(_matchThreeAssets.explosives[i].explosiveRadiusPrefab, explosionSize, PoolExpandMethods.Oldest);
        }
        
        _matchThreeBoard.ExecuteActionOnAllTile(tile=>
        {
            // Each tile on the board adds one instance for its own explosion prefab.
            AddOptimizedExplosionCount(tile.ExplosionEffectPrefab, 1);
        });
        
        _matchThreeBoard.ExecuteActionOnAllGridDecoration(obj=>
        {
            // A decoration adds one entry per stage or hit point it can still lose. A tile
            // decoration with 3 hp adds three.
            var explosionEffects = obj.GetAllPossibleExplosionEffect();
            for (int i = 0, count = explosionEffects.Count; i < count; i++)
            {
                AddOptimizedExplosionCount(explosionEffects[i], 1);
            }
        });
        _matchThreeBoard.ExecuteActionOnAllTileDecoration(obj=>
        {
            var explosionEffects = obj.GetAllPossibleExplosionEffect();
            for (int i = 0, count = explosionEffects.Count; i < count; i++)
            {
                AddOptimizedExplosionCount(explosionEffects[i], 1);
            }
        });

        // The same prefab used by several sources shares one summed count and one pool.
        foreach (var explosionObject in optimizedExplosionCount)
        {
            _dynamicPoolManager.AddNewPool(explosionObject.Key, explosionObject.Value, PoolExpandMethods.OneAtATime);
        }
    }

    private void AddOptimizedExplosionCount(GameObject key, int num)
    {
        // Null prefabs are skipped, and a prefab seen for the first time starts at zero before it
        // is incremented.
        if (key != null)
        {
            if (!optimizedExplosionCount.ContainsKey(key))
                optimizedExplosionCount.Add(key, 0);

            optimizedExplosionCount[key] += num;
        }
    }
    
    #endregion
}
