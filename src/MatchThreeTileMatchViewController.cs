/*
 * Spawns a pooled grid glow effect at a tile's grid cell in three cases: a tile is gathered, an
 * explosive tile is spawned, or a tile is despawned while explosive or by an explosive despawner.
 * Initialize sizes the glow pool before subscribing to the three signals, and Dispose unsubscribes
 * from them.
 */
using System;
using Fentaza.Dreamscapes;
using static Fentaza.Dreamscapes.MatchThreeSignal;
using UnityEngine;
using Zenject;

public class MatchThreeTileMatchViewController : IInitializable, IDisposable
{
	[Inject]
	private TileDespawnedSignal         tileDespawnedSignal;
	[Inject]
	private TileGatherSignal            tileGatherSignal;
    [Inject]
    private ExplosiveTileSpawnedSignal  explosiveTileSpawnedSignal;
	[Inject]
	private MatchThreeAssets            matchThreeAssets;
	[Inject(Id = "DynamicPoolExplosion")]
	protected DynamicPoolManager        _dynamicPoolManager;
	[Inject]
	private MatchThreeBoard             board;

	public void Initialize()
	{
		InitPool();

		tileDespawnedSignal.Listen(HandleTileDespawned);
		tileGatherSignal.Listen(HandleTileGather);
        explosiveTileSpawnedSignal.Listen(HandleExplosiveTileSpawned);
	}


	public void Dispose()
	{
		tileDespawnedSignal.Unlisten(HandleTileDespawned);
		tileGatherSignal.Unlisten(HandleTileGather);
        explosiveTileSpawnedSignal.Unlisten(HandleExplosiveTileSpawned);
    }

	private void InitPool()
	{
		if (matchThreeAssets.particleGridGlowPrefab != null)
		{
            // The pool size equals the number of cells that IsMoveAble(true, true) accepts; for
            // example, a board with 60 such cells prewarms 60 glows.
            int fillable = 0;
            board.ExecuteActionOnAllGrid((grid) => {
                if (grid.IsMoveAble(true, true))
                {
                    fillable++;
                }
            });
            _dynamicPoolManager.AddNewPool(matchThreeAssets.particleGridGlowPrefab, fillable);
		}
	}
    private void HandleTileDespawned(Tile tile, TileEntityData despawner)
    {
        // Because && binds tighter than ||, this reads as: the tile exists and either the tile is
        // explosive or the despawner is explosive data. A plain tile cleared by a bomb therefore
        // qualifies.
        if (tile != null && (tile.IsExplosive || despawner != null && despawner is ExplosiveTileEntityData))
        {
            SpawnEffect(tile.grid.transform.position);
        }
    }

    private void HandleTileGather(Tile tile)
	{
		if (tile != null)
		{
            SpawnEffect(tile.grid.transform.position);
        }
	}

    private void HandleExplosiveTileSpawned(Tile tile)
    {
        if (tile != null)
        {
            SpawnEffect(tile.grid.transform.position);
        }
    }

    private void SpawnEffect(Vector3 spawnPosition)
    {
        _dynamicPoolManager.SpawnObject(matchThreeAssets.particleGridGlowPrefab, spawnPosition);
    }

}
