using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Makes tiles: takes a tile object from the tile pool and makes it a tile of the kind asked; a kind with a
    /// prefab of its own (a chocolate, a bomb) is made from it.
    /// </summary>
    public class TileSpawnerSystem
    {
        [Inject(Id = "DynamicPoolTile")] private DynamicPoolManager _dynamicPoolTileManager;
        [Inject] private MatchThreeAssets _matchThreeAssets;
        [Inject] private MatchThreeSignal.TileSpawnedSignal _tileSpawnedSignal;

        public Tile ReusingTileForTileData(TileData tileData)
        {
            Tile tile = _dynamicPoolTileManager.SpawnObject(tileData.prefab ?? _matchThreeAssets.tilePrefab, Vector3.zero).GetComponent<Tile>().Init(tileData);
            _tileSpawnedSignal.Fire(tile);
            return tile;
        }
    }
}
