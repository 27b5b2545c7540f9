using System.Collections.Generic;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// Board-wide bookkeeping: how many tiles of each kind are on the board, and which spawner deals
/// tiles into which cell.
/// </summary>
public class BoardPool
{
    [Inject] private LevelData _levelData;

    public Dictionary<TileData, int> onBoardTileCount = new Dictionary<TileData, int>();

    private readonly Dictionary<GridTile, ITileSpawner> spawners = new Dictionary<GridTile, ITileSpawner>();

    public void AddTileOnBoardCount(TileData tileData, int amount)
    {
        if (tileData == null) return;
        int count;
        onBoardTileCount.TryGetValue(tileData, out count);
        onBoardTileCount[tileData] = count + amount;
    }

    /// <summary>
    /// True when the level limits the kind and the board already holds that many.
    /// </summary>
    public bool TileOnBoardAlreadyMax(TileData tileData)
    {
        RandomTileData random = _levelData.RandomTilesList.Find(r => r.TileData == tileData);
        int count;
        onBoardTileCount.TryGetValue(tileData, out count);
        return random != null && random.Limit >= 0 && count >= random.Limit;
    }

    public void SetSpawnerOnGrid(GridTile grid, ITileSpawner spawner)
    {
        spawners[grid] = spawner;
    }

    public ITileSpawner GetSpawnerOnGrid(GridTile grid)
    {
        ITileSpawner spawner;
        spawners.TryGetValue(grid, out spawner);
        return spawner;
    }
}
