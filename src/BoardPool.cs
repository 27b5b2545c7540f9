using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// Board-wide bookkeeping: how many tiles of each kind are on the board, which spawner deals
/// tiles into which cell and which element takes them in, and the board elements in play.
/// </summary>
public class BoardPool
{
    [Inject] private LevelData _levelData;
    [Inject] private MatchThreeBoard _grids;

    /// <summary>
    /// Tiles on their way off the board that the board waits for before it counts as settled.
    /// </summary>
    public int expectedTileCount;

    public List<EntityBehaviour> specialTiles = new List<EntityBehaviour>();

    private readonly Dictionary<GridTile, ITileReceiver> receivers = new Dictionary<GridTile, ITileReceiver>();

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

    public void SetReceiverOnGrid(GridTile grid, ITileReceiver receiver)
    {
        receivers[grid] = receiver;
    }

    public void RemoveSpecialTile(EntityBehaviour special)
    {
        specialTiles.Remove(special);
    }

    /// <summary>
    /// A random colour among the matchable kinds on the board, or null.
    /// </summary>
    public TileData GetRandomMatchable()
    {
        List<TileData> kinds = onBoardTileCount.Where(pair => pair.Value > 0 && pair.Key.matchable && !(pair.Key is ExplosiveData)).Select(pair => pair.Key).ToList();
        return kinds.Count > 0 ? kinds[Random.Range(0, kinds.Count)] : null;
    }

    /// <summary>
    /// The tiles on the board of the colour that are not on their way out; with excludeExplosive, no bombs.
    /// </summary>
    public List<Tile> GetAllTileWithTileData(TileData tileData, bool excludeExplosive = false)
    {
        List<Tile> tiles = new List<Tile>();
        _grids.ExecuteActionOnAllTile(tile =>
        {
            if (tile.tileData == tileData && !tile.isExploded && !(excludeExplosive && tile.IsExplosive)) tiles.Add(tile);
        });
        return tiles;
    }

    public ITileReceiver GetReceiverOnGrid(GridTile grid)
    {
        ITileReceiver receiver;
        receivers.TryGetValue(grid, out receiver);
        return receiver;
    }

    public ITileSpawner GetSpawnerOnGrid(GridTile grid)
    {
        ITileSpawner spawner;
        spawners.TryGetValue(grid, out spawner);
        return spawner;
    }
}
