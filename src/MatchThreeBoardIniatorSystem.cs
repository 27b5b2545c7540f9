using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// Builds the level's board when the scene starts: its cells, a spawner over the top cell of each
/// column, the tiles the level places, and random tiles everywhere else, dealt so that no line is
/// ready-made. Then the board is handed to the running system to settle.
/// </summary>
public class MatchThreeBoardIniatorSystem : BaseSystem
{
    [Inject] private DiContainer _container;
    [Inject] private LevelData _levelData;
    [Inject] private MatchThreeBoard _grids;
    [Inject] private MatchThreeAssets _matchThreeAssets;
    [Inject] private BoardPool _boardPool;
    [Inject] private TileSpawnerSystem _tileSpawnerSystem;
    [Inject] private SolutionCheckerSystem _solutionCheckerSystem;
    [Inject] private MatchThreeRunningSystem _matchThreeRunningSystem;

    protected override void ExecuteSystem()
    {
        Transform board = new GameObject("Board").transform;
        for (int c = 0; c < _levelData.Column; c++)
        {
            List<GridTile> column = new List<GridTile>();
            for (int r = 0; r < _levelData.Row; r++)
            {
                GridTile grid = _container.InstantiatePrefab(_matchThreeAssets.gridPrefab, board).GetComponent<GridTile>();
                grid.Init(c, r, _levelData.GetGridEntityData(c, r));
                column.Add(grid);
            }
            _grids.Add(column);
            GridTile top = column.Find(g => !g.IsNone());
            if (top != null)
            {
                TileSpawner spawner = _container.InstantiatePrefab(_matchThreeAssets.tileSpawnerPrefab, board).GetComponent<TileSpawner>();
                spawner.name = "Tile Spawner " + c;
                spawner.transform.position = top.transform.position;
                _boardPool.SetSpawnerOnGrid(top, spawner);
            }
        }
        foreach (TileEntityData placed in _levelData.tiles)
        {
            PlaceTile(_grids[placed.col][placed.row], (TileData)placed.entityData);
        }
        _grids.ExecuteActionOnAllGrid(grid =>
        {
            if (!grid.IsNone() && !grid.HasTile())
            {
                PlaceTile(grid, _levelData.GetRandomTileData(false, ForbiddenKinds(grid)));
            }
        });
        _matchThreeRunningSystem.AnimateTime();
    }

    /// <summary>
    /// The kinds that would make a line at the cell, and those at their limit on the board.
    /// </summary>
    private List<TileData> ForbiddenKinds(GridTile grid)
    {
        List<TileData> forbidden = new List<TileData>();
        foreach (RandomTileData random in _levelData.RandomTilesList)
        {
            if (_solutionCheckerSystem.LineCount(grid, random.TileData, null, null) > 0 || _boardPool.TileOnBoardAlreadyMax(random.TileData))
            {
                forbidden.Add(random.TileData);
            }
        }
        return forbidden;
    }

    private void PlaceTile(GridTile grid, TileData tileData)
    {
        Tile tile = _tileSpawnerSystem.ReusingTileForTileData(tileData);
        _boardPool.AddTileOnBoardCount(tileData, 1);
        grid.AssignTile(tile);
    }
}
