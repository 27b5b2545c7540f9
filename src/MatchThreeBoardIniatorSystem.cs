using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// Builds the level's board when the scene starts: its cells (a cell kind with a prefab of its own, such as an
/// exit, is made from it), a spawner over the top cell of each column, the grid decorations, the board elements
/// (teleporters, receivers, colour switchers, gnomes), the tiles the level places, random tiles everywhere else,
/// dealt so that no line is ready-made, the tile decorations over them and the board's frame. Then the explosion
/// pools are sized and the board is handed to the running system to settle.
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
    [Inject] private MatchThreeExplosionPoolIniator _matchThreeExplosionPoolIniator;

    protected override void ExecuteSystem()
    {
        ExplosionRadius.Init();
        Transform board = new GameObject("Board").transform;
        for (int c = 0; c < _levelData.Column; c++)
        {
            List<GridTile> column = new List<GridTile>();
            for (int r = 0; r < _levelData.Row; r++)
            {
                GridEntityData gridData = _levelData.GetGridEntityData(c, r);
                GameObject prefab = gridData != null && gridData.entityData != null ? gridData.entityData.prefab : _matchThreeAssets.gridPrefab;
                GridTile grid = _container.InstantiatePrefab(prefab, board).GetComponent<GridTile>();
                grid.Init(c, r, gridData);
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
        foreach (GridDecorationEntityData decoration in _levelData.entities.OfType<GridDecorationEntityData>())
        {
            GridTile grid = _grids[decoration.col][decoration.row];
            GridDecoration made = _container.InstantiatePrefab(decoration.entityData.prefab, board).GetComponent<GridDecoration>();
            made.transform.position = grid.transform.position;
            made.SetGrid(grid);
            made.SetGridDecorationEntityData(decoration);
            grid.gridDecorationList.Add(made);
        }
        foreach (EntityBehaviourData entity in _levelData.entities.Where(e => !(e is GridDecorationEntityData) && !(e is TileDecorationEntityData)))
        {
            EntityBehaviour element = _container.InstantiatePrefab(entity.entityData.prefab, board).GetComponent<EntityBehaviour>();
            element.SetEntityData(entity);
            _boardPool.specialTiles.Add(element);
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
        foreach (TileDecorationEntityData decoration in _levelData.entities.OfType<TileDecorationEntityData>())
        {
            Tile tile = _grids.GetTileOn(decoration.col, decoration.row);
            TileDecoration made = _container.InstantiatePrefab(decoration.entityData.prefab, tile.transform).GetComponent<TileDecoration>();
            made.SetTileDecorationEntityData(decoration, tile.tileDecorations.Count);
            tile.tileDecorations.Add(made);
            tile.RefreshDecoration();
        }
        _grids.ExecuteActionOnAllGrid(SetBorder);
        _matchThreeExplosionPoolIniator.Execute();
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

    /// <summary>
    /// A cell that takes no such tile (an exit) leaves it in the pool.
    /// </summary>
    private void PlaceTile(GridTile grid, TileData tileData)
    {
        Tile tile = _tileSpawnerSystem.ReusingTileForTileData(tileData);
        _boardPool.AddTileOnBoardCount(tileData, 1);
        grid.AssignTile(tile);
        if (grid.tile != tile)
        {
            tile.DespawnTileOnly();
        }
    }

    /// <summary>
    /// The frame of a cell: a border on each side that faces no cell, an outer corner where two such sides meet, and an
    /// inner corner where only the cell across the corner is missing.
    /// </summary>
    private void SetBorder(GridTile grid)
    {
        GridBorder border = grid.GetComponent<GridBorder>();
        if (border == null || grid.IsNone())
        {
            return;
        }
        bool top = None(grid, 0, -1), bottom = None(grid, 0, 1), left = None(grid, -1, 0), right = None(grid, 1, 0);
        border.SetBorder(_matchThreeAssets.borderData);
        border.AssignBorder(top, bottom, left, right);
        border.AssignEdge(top && left, top && right, bottom && left, bottom && right);
        border.AssignInnerBorder(false, false, false, false);
        border.AssignInnerEdge(None(grid, -1, -1), None(grid, 1, -1), None(grid, -1, 1), None(grid, 1, 1), top, bottom, left, right);
    }

    private bool None(GridTile grid, int dc, int dr)
    {
        int c = grid.column + dc, r = grid.row + dr;
        return c < 0 || r < 0 || c >= _grids.Count || r >= _grids[c].Count || _grids[c][r].IsNone();
    }
}
