/*
 * Shows a pooled selection particle on a tile while it is picked and returns the particle to the
 * pool when the tile is unpicked. Live particles are keyed by the tile's column and row, so each
 * cell holds at most one.
 */
using System;
using System.Collections.Generic;
using static Fentaza.Dreamscapes.MatchThreeSignal;
using UnityEngine;
using Zenject;

public class MatchThreeTilePickHandler : IInitializable, IDisposable
{
	[Inject(Id = "DynamicPoolExplosion")] protected DynamicPoolManager _dynamicPoolManager;
	[Inject]
	private TilePickedSignal                    tilePickedSignal;
	[Inject]
	private MatchThreeSetting                   matchThreeSetting;
	[Inject]
	private MatchThreeAssets                    matchThreeAssets;
	private Dictionary<string, DynamicPoolObject> selectParticle;

	public void Initialize()
	{
		InitPool();
		tilePickedSignal.Listen(HandleTilePicked);
	}


	public void Dispose()
	{
		tilePickedSignal.Unlisten(HandleTilePicked);
	}

	private void InitPool()
	{
		selectParticle = new Dictionary<string, DynamicPoolObject>();

		if (matchThreeAssets.particleSelectionPrefab != null)
		{
			_dynamicPoolManager.AddNewPool(matchThreeAssets.particleSelectionPrefab, matchThreeAssets.particleSelectionInitPoolSize);
		}
	}

	private void HandleTilePicked(Tile tile, bool picked)
	{
		// The key is "column-row"; for example, column 3 and row 5 give "3-5".
		string hash = tile.column + "-" + tile.row;
		Vector2 position = matchThreeSetting.GetTilePosition(tile.column, tile.row);

		if (picked)
		{
			// Picking the same cell again is ignored, so a second particle never stacks on it.
			if (selectParticle.ContainsKey(hash))
			{
				return;
			}

			if (matchThreeAssets.particleSelectionPrefab == null)
			{
				return;
			}

			DynamicPoolObject o = _dynamicPoolManager.SpawnObject(matchThreeAssets.particleSelectionPrefab, position).GetComponent<DynamicPoolObject>();
			selectParticle.Add(hash, o);
		}
		else
		{
			// Unpicking a cell that has no particle does nothing; this happens, for example, when
			// the prefab was missing at pick time.
			if (!selectParticle.ContainsKey(hash))
			{
				return;
			}

			_dynamicPoolManager.DespawnObject(selectParticle[hash]);
			selectParticle.Remove(hash);
		}
	}
}
