/*
 * Fills one grid cell per call with a new tile placed above the spawner, choosing its type at
 * random from the level data. The choice leaves out the previously spawned type, any type already
 * at its board limit, and goal tiles already on the board in at least the amount still needed.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

public class TileSpawner : MonoBehaviour, ITileSpawner{

	[Inject]
	private MatchThreeAssets _matchThreeAsset;

	[Inject]
	private MatchThreeSetting _matchThreeSetting;

	[Inject]
	private LevelData _levelData;

    [Inject]
    private BookKeepingMatchThreeData bookKeepingMatchThreeData;

    [Inject]
	private BoardPool _boardPool;

	[Inject]
	private TileSpawnerSystem _tileSpawnerSystem;

	/// <summary>
	/// Remembered so the next call forbids the same type, which keeps this spawner from producing
	/// two identical tiles in a row.
	/// </summary>
	private TileData lastSpawnedTileData = null;

	#region ITILESPAWNER
	public GridTile TopGrid{
		get{
			return null;
		}
	}

	public bool RespawnTileForGrid (GridTile grid)
	{
		List<TileData> forbiddenList = new List<TileData> ();

		if (lastSpawnedTileData != null) {
			forbiddenList.Add (lastSpawnedTileData);
		}

		List<RandomTileData> tileList = _levelData.GetAllTileDataLimit ();
		int count = tileList.Count;
		for (int i = 0; i < count; i++) {
			if (_boardPool.TileOnBoardAlreadyMax (tileList[i].TileData) && !forbiddenList.Contains (tileList [i].TileData)) {
				forbiddenList.Add (tileList [i].TileData);
			}
		}

        // Forbid goal tiles that are already on the board in the amount still needed
        int goalCount = bookKeepingMatchThreeData.goalProgresses.Count;
        for (int i = 0; i < goalCount; i++)
        {
            Goal goal = bookKeepingMatchThreeData.goalProgresses[i].goal;
            if (goal.dataTarget is TileData)
            {
                TileData goalTarget = (TileData)goal.dataTarget;
                if (_boardPool.onBoardTileCount.ContainsKey(goalTarget))
                {
                    int onBoardAmount = _boardPool.onBoardTileCount[goalTarget];
                    // Example: a goal target of 10 with progress 7 needs 3; with 3 or more on the
                    // board the type is forbidden, and with 2 it stays allowed.
                    int needed = goal.target - this.bookKeepingMatchThreeData.goalProgresses[i].progress;

                    if(onBoardAmount >= needed)
                    {
                        forbiddenList.Add(goalTarget);
                    }
                }
            }
        }

        TileData tileData = _levelData.GetRandomTileData(false, forbiddenList, bookKeepingMatchThreeData.Win, true);

        Tile tile = _tileSpawnerSystem.ReusingTileForTileData(tileData);

		lastSpawnedTileData = tile.tileData;
		// The board count goes up at once, so the limit checks in the next call already see this
		// tile.
		_boardPool.AddTileOnBoardCount(tile.entityBehaviourData.entityData as TileData, 1);
		tile.transform.position = transform.position;
		// Starts above the spawner by the absolute spawn gap, so a negative setting still places
		// it above; pullLocked is set before the grid receives the tile.
		tile.transform.position += Vector3.up * Mathf.Abs (_matchThreeSetting.spawnGap);
		tile.SetCoordinate(grid.column, grid.row, false, true);
		tile.pullLocked = true;
		grid.SetTile (tile);//Set to entity that is manually spawn here
		return true;
	}
	#endregion
}
