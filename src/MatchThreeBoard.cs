/*
 * Holds the match-three board as a list of columns, each a list of GridTile, indexed
 * [column][row]. The accessors and the ExecuteActionOn helpers walk this structure column by
 * column and skip cells without a tile wherever a tile is needed. OnDespawnedAllGrid sets a flag
 * on the injected SolutionCheckerSystem when an undecorated explosive tile is removed. DestroyTile
 * returns tiles to the injected pool.
 */
using UnityEngine;
using Zenject;
using System;
using System.Collections.Generic;
using Fentaza.Dreamscapes;


public class MatchThreeBoard : List<List<GridTile>>
{
    [Inject]
    SolutionCheckerSystem _solutionCheckerSystem;

    [Inject(Id ="DynamicPoolTile")]
    protected DynamicPoolManager _dynamicPoolTileManager;

    public Tile GetTileOn(int column, int row)
    {
        // Indices are not checked and must be in range. The result is null for an empty cell,
        // which GetTileDecorationsOn handles.
        return this[column][row].tile;
    }

    public List<TileDecoration> GetTileDecorationsOn(int column, int row)
    {
        Tile tile = GetTileOn(column, row);
        if(tile != null)
        {
            // Returns null, not an empty list, when the cell has no tile, so callers must tell the
            // two apart.
            return tile.tileDecorations;
        }

        return null;
    }

    public List<GridDecoration> GetGridDecorationsOn(int column, int row)
    {
        return this[column][row].gridDecorationList;
    }

    public void ExecuteActionOnGrid(int column, int row, Action<GridTile> action)
    {
        action.Invoke(this[column][row]);
    }

    public void ExecuteActionOnAllGrid(Action<GridTile> action)
    {
        int columns = Count;
        for (int i = 0; i < columns; i++)
        {
            List<GridTile> col = this[i];
            // The row count is read for each column, so columns of different lengths are each
            // walked in full.
            int rows = col.Count;
            for (int j = 0; j < rows; j++)
            {
                action.Invoke(col[j]);
            }
        }
    }

    public void ExecuteActionOnAllTile(Action<Tile> action)
    {
        int columns = Count;
        for (int i = 0; i < columns; i++)
        {
            List<GridTile> col = this[i];
            int rows = col.Count;
            for (int j = 0; j < rows; j++)
            {
                if(col[j].HasTile())
                {
                    action.Invoke(col[j].tile);
                }
            }
        }
    }

    public void ExecuteActionOnAllTileDecoration(Action<TileDecoration> action)
    {
        int columns = Count;
        for (int i = 0; i < columns; i++)
        {
            List<GridTile> col = this[i];
            int rows = col.Count;
            for (int j = 0; j < rows; j++)
            {
                if (col[j].HasTile())
                {
                    // The count is read once, so the action must not add or remove decorations on
                    // the tile it is visiting.
                    int decoCount = col[j].tile.tileDecorations.Count;
                    for (int k = 0; k < decoCount; k++)
                    {
                        action.Invoke(col[j].tile.tileDecorations[k]);
                    }
                }
            }
        }
    }

    public void ExecuteActionOnAllGridDecoration(Action<GridDecoration> action)
    {
        int columns = Count;
        for (int i = 0; i < columns; i++)
        {
            List<GridTile> col = this[i];
            int rows = col.Count;
            for (int j = 0; j < rows; j++) 
            {
                int decoCount = col[j].gridDecorationList.Count;
                for (int k = 0; k < decoCount; k++)
                {
                    action.Invoke(col[j].gridDecorationList[k]);
                }
            }
        }
    }

    /// <summary>
    /// The tile's own column and row select the target cell, so they must already hold the new
    /// position when this is called.
    /// </summary>
    public void RearrangeTileIndexPosition(Tile tile, bool warp = false)
    {
        if(warp)
            this[tile.column][tile.row].AssignTile(tile);
        else
            this[tile.column][tile.row].SetTile(tile);
    }

    public void DestroyTile(Tile tile)
    {
        this._dynamicPoolTileManager.DespawnObject(tile.GetComponent<DynamicPoolObject>());
    }

    public void SetAllTileSelectable(bool selectable)
    {
        ExecuteActionOnAllGrid((GridTile obj) => 
        {
            if (obj.HasTile())
            {
                // Turning selection on follows each cell's IsInteractable result, while turning it
                // off disables every tile without checking.
                if (selectable)
                    obj.tile.SetSelectable(obj.IsInteractable());
                else
                    obj.tile.SetSelectable(false);
            }
        });
    }

    public void DespawnAllTiles(TileEntityData despawner = null, bool includeEmpty = false)
    {
        ExecuteActionOnAllGrid((GridTile grid) =>
        {
            this.OnDespawnedAllGrid(grid);
        });
    }

    public void OnDespawnedAllGrid(GridTile grid, TileEntityData despawner = null, bool includeEmpty=false)
    {
        if (grid.HasTile())
        {
            // Set when an explosive tile without decorations is despawned; nothing here sets it
            // back to false.
            if (grid.tile.IsExplosive && !grid.tile.HasDecoration())
            {
                this._solutionCheckerSystem.solutionHasExplosion = true;
            }

            grid.tile.Despawn(despawner, true, true, true);
        }
        else if (includeEmpty)
        {
            grid.Despawn(true);
        }
    }

    public void SetGridEnablePull(bool enablePull)
    {
        ExecuteActionOnAllGrid((GridTile obj) =>
        {
            obj.SetEnablePull(enablePull);
        });
    }
}
