using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// A cell of the board. A cell without gridData is a hole: it holds nothing and tiles fall past it.
/// An empty cell pulls the tile of the nearest cell above it, or is dealt one by the spawner set on it
/// (over the top cell of each column, or the far end of a teleporter); one that nothing fills from above
/// takes the tile of the cell to its upper left or upper right, unless its receiver refuses that.
/// </summary>
public class GridTile : MonoBehaviour
{
    [Inject] protected GridInjectContainer gridInjectContainer;

    public int column;
    public int row;
    public GridEntityData gridData;
    public List<GridDecoration> gridDecorationList = new List<GridDecoration>();
    /// <summary>
    /// Set by board elements that hold the cell's tile in place: no other cell pulls it.
    /// </summary>
    public bool lockPull;
    /// <summary>
    /// Set on a cell that takes no tile in.
    /// </summary>
    public bool isNumb;

    private bool enablePull = true;

    public Tile tile { get; private set; }

    public void Init(int column, int row, GridEntityData gridData)
    {
        this.column = column;
        this.row = row;
        this.gridData = gridData;
        gameObject.name = "Grid " + column + "," + row;
        transform.position = gridInjectContainer._matchThreeSetting.GetTilePosition(column, row);
    }

    public bool IsNone()
    {
        return gridData == null;
    }

    public bool HasTile()
    {
        return tile != null;
    }

    public bool IsInteractable()
    {
        return !IsNone() && HasTile() && tile.IsMoveable(true);
    }

    /// <summary>
    /// A tile may move in or out of the cell; with needTile, the cell must also hold a tile that
    /// can move, and with needMatchable one that matches.
    /// </summary>
    public bool IsMoveAble(bool needTile = false, bool needMatchable = false)
    {
        return !IsNone() && (!needTile || (HasTile() && tile.IsMoveable(false))) && (!needMatchable || (HasTile() && tile.IsMatchable()));
    }

    /// <summary>
    /// The cell's tile may leave the cell.
    /// </summary>
    public bool CanBePulled
    {
        get { return HasTile() && !tile.pullLocked && tile.IsMoveable(false); }
    }

    public bool HasDestroyableGridDecoration()
    {
        return gridDecorationList.Exists(d => d.IsDestroyable);
    }

    /// <summary>
    /// Links the tile to this cell (null empties it); the tile's own column and row say where it
    /// moves to.
    /// </summary>
    public void SetTile(Tile tile)
    {
        this.tile = tile;
        if (tile != null)
        {
            tile.SetGrid(this);
        }
    }

    /// <summary>
    /// Puts the tile in this cell at once.
    /// </summary>
    public virtual void AssignTile(Tile tile)
    {
        tile.SetCoordinate(column, row, true, false);
        SetTile(tile);
    }

    /// <summary>
    /// Hands the cell's tile to the other cell, where it drops in from where it is.
    /// </summary>
    public void TeleportContentTo(GridTile target)
    {
        Tile moved = tile;
        SetTile(null);
        moved.transform.position = target.transform.position;
        moved.SetCoordinate(target.column, target.row, false, true);
        target.SetTile(moved);
    }

    public void SetEnablePull(bool enable)
    {
        enablePull = enable;
    }

    /// <summary>
    /// What clears a tile hits the cell too: its top destroyable decoration breaks a layer.
    /// force hits the decoration even when the cell still holds a tile.
    /// </summary>
    public void Despawn(bool force = false)
    {
        if (HasTile() && !force)
        {
            return;
        }
        GridDecoration decoration = gridDecorationList.FindLast(d => d.IsDestroyable);
        if (decoration != null && decoration.TryDestroyDecoration())
        {
            gridDecorationList.Remove(decoration);
        }
        gridInjectContainer._gridDespawnedSignal.Fire(this);
    }

    public int GetGridDistance(GridTile other)
    {
        return Mathf.Abs(column - other.column) + Mathf.Abs(row - other.row);
    }

    /// <summary>
    /// Fills the cell if it is an empty cell that may pull; the running system calls it each frame
    /// while the board settles.
    /// </summary>
    public void Refill()
    {
        if (!IsNone() && !HasTile() && enablePull)
        {
            CheckOtherGrid();
        }
    }

    /// <summary>
    /// True while the cell is empty and waiting to be filled, or its tile is still on its way.
    /// </summary>
    public bool IsSettling()
    {
        if (IsNone())
        {
            return false;
        }
        if (!enablePull || HasTile())
        {
            return !enablePull || tile.IsMoving;
        }
        return IsFilledFromAbove() || GetDiagonalGrid(true) != null;
    }

    /// <summary>
    /// True when the cell's spawner, or the cell above it, gives or will give it a tile.
    /// </summary>
    private bool IsFilledFromAbove()
    {
        GridTile top = GetTopGrid();
        return gridInjectContainer._boardPool.GetSpawnerOnGrid(this) != null || (top != null && (IsValidToPull(top) || top.IsSettling()));
    }

    protected virtual void CheckOtherGrid()
    {
        if (!CheckTopGrid() && !IsFilledFromAbove())
        {
            Pull(GetDiagonalGrid(false));
        }
    }

    protected virtual bool IsValidToPull(GridTile other)
    {
        return other != null && !other.IsNone() && !other.lockPull && other.CanBePulled;
    }

    /// <summary>
    /// Asks the cell's spawner for a tile, or else pulls the tile of the nearest cell above.
    /// </summary>
    protected bool CheckTopGrid()
    {
        ITileSpawner spawner = gridInjectContainer._boardPool.GetSpawnerOnGrid(this);
        if (spawner != null)
        {
            return spawner.RespawnTileForGrid(this);
        }
        return Pull(GetTopGrid());
    }

    /// <summary>
    /// Takes the other cell's tile if it may be pulled; the tile moves in from where it is.
    /// </summary>
    private bool Pull(GridTile other)
    {
        if (!IsValidToPull(other))
        {
            return false;
        }
        Tile pulled = other.tile;
        other.SetTile(null);
        pulled.SetCoordinate(column, row, false, false);
        SetTile(pulled);
        return true;
    }

    /// <summary>
    /// For a cell whose receiver allows a diagonal pull: the cell to
    /// its upper left or upper right whose tile may slide in, or with settling one that is still
    /// settling (the cell waits for it); else null.
    /// </summary>
    private GridTile GetDiagonalGrid(bool settling)
    {
        ITileReceiver receiver = gridInjectContainer._boardPool.GetReceiverOnGrid(this);
        if (receiver != null && !receiver.ValidPullDiaognal)
        {
            return null;
        }
        for (int c = column - 1; c <= column + 1 && row > 0; c += 2)
        {
            GridTile side = c >= 0 && c < gridInjectContainer.grids.Count ? gridInjectContainer.grids[c][row - 1] : null;
            if (side != null && (settling ? side.IsSettling() : IsValidToPull(side)))
            {
                return side;
            }
        }
        return null;
    }

    /// <summary>
    /// The nearest cell above that is not a hole, or null.
    /// </summary>
    private GridTile GetTopGrid()
    {
        List<GridTile> cells = gridInjectContainer.grids[column];
        for (int r = row - 1; r >= 0; r--)
        {
            if (!cells[r].IsNone())
            {
                return cells[r];
            }
        }
        return null;
    }
}
