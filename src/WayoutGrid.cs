/*
 * Exit cell that only pulls in tiles of desiredTileData and despawns them when they arrive.
 */
using System;
using Fentaza.Dreamscapes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

public class WayoutGrid : GridTile
{
    [Inject] protected GameController _gameController;
    public TileData desiredTileData;

    protected override bool IsValidToPull(GridTile other)
    {
        // Only cells that hold a tile of desiredTileData can be pulled from.
        return base.IsValidToPull(other) && other.HasTile() && other.tile.tileData.Equals(desiredTileData);
    }

    protected override void CheckOtherGrid()
    {
        // The top grid is checked only while the game state is ON_ANIMATION, and the result of
        // that check is not used.
        if (_gameController.currentGameState == GameState.ON_ANIMATION)
            if (this.CheckTopGrid())
            {
            }
    }

    public override void AssignTile(Tile tile)
    {
        // Tiles of any other type are not assigned to this cell at all.
        if (tile.tileData.Equals(desiredTileData))
        {
			tile.ForceDespawnImmortal(true);
        }
    }
}
