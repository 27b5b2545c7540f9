using System.Collections.Generic;
using Zenject;

/// <summary>
/// Finds the moves left on the board: which swap of two neighbours (or which tile, for the choose
/// mechanic) makes the largest match.
/// </summary>
public class SolutionCheckerSystem
{
    [Inject] private MatchThreeBoard _grids;

    /// <summary>
    /// Set when the board is cleared while it held a bomb.
    /// </summary>
    public bool solutionHasExplosion;

    /// <summary>
    /// The bombs the matches being cleared make, put on the board once the matches are gone.
    /// </summary>
    public List<SmartBomb> pendingSmartBombList = new List<SmartBomb>();

    /// <summary>
    /// Clears each pending bomb's tile and puts the bomb in its cell, unless a blast took the tile first.
    /// </summary>
    public void RecreatePendingSmartBomb()
    {
        foreach (SmartBomb bomb in pendingSmartBombList)
        {
            Tile chosen = bomb.chosenTile;
            if (chosen.grid != null && !chosen.isExploded && chosen.grid.tile == chosen)
            {
                chosen.Despawn(null, true);
                chosen.TurnToNewExplosive(bomb.explosiveData, bomb).FireBombSpawnedEvent();
            }
        }
        pendingSmartBombList.Clear();
    }

    /// <summary>
    /// The tile whose match is largest, or null when no tile matches.
    /// </summary>
    public Tile GetBestTile()
    {
        Tile best = null;
        int bestCount = 0;
        _grids.ExecuteActionOnAllTile(tile =>
        {
            Solution solution = tile.CheckMatch(false);
            if (solution != null && solution.Count > bestCount)
            {
                best = tile;
                bestCount = solution.Count;
            }
        });
        return best;
    }

    /// <summary>
    /// The swap of two neighbouring tiles that clears the most (a swap with a bomb always counts),
    /// or null when there is none; firstFound stops at the first swap that works.
    /// </summary>
    public SwapTilePair GetBestSwapTile(bool firstFound = false)
    {
        SwapTilePair best = null;
        int bestCount = 0;
        for (int c = 0; c < _grids.Count; c++)
        {
            for (int r = 0; r < _grids[c].Count; r++)
            {
                GridTile grid = _grids[c][r];
                GridTile[] others = { c + 1 < _grids.Count ? _grids[c + 1][r] : null, r + 1 < _grids[c].Count ? _grids[c][r + 1] : null };
                foreach (GridTile other in others)
                {
                    if (other == null || !grid.IsInteractable() || !other.IsInteractable())
                    {
                        continue;
                    }
                    int count = grid.tile.IsExplosive || other.tile.IsExplosive ? 1 : SwapMatchCount(grid, other);
                    if (count > bestCount)
                    {
                        best = new SwapTilePair(grid.tile, other.tile);
                        bestCount = count;
                        if (firstFound)
                        {
                            return best;
                        }
                    }
                }
            }
        }
        return best;
    }

    /// <summary>
    /// How many tiles the lines made by swapping the tiles of two cells hold.
    /// </summary>
    private int SwapMatchCount(GridTile a, GridTile b)
    {
        TileData kindA = KindAt(a, null, null), kindB = KindAt(b, null, null);
        if (kindA == kindB)
        {
            return 0;
        }
        return LineCount(a, kindB, a, b) + LineCount(b, kindA, a, b);
    }

    /// <summary>
    /// The tiles in the lines of three or more that a tile of kind at the cell would make, across
    /// and down; the tiles of cells a and b count as swapped.
    /// </summary>
    public int LineCount(GridTile at, TileData kind, GridTile a, GridTile b)
    {
        if (kind == null)
        {
            return 0;
        }
        int across = Run(at, kind, -1, 0, a, b) + Run(at, kind, 1, 0, a, b) + 1;
        int down = Run(at, kind, 0, -1, a, b) + Run(at, kind, 0, 1, a, b) + 1;
        return (across >= 3 ? across : 0) + (down >= 3 ? down : 0);
    }

    private int Run(GridTile from, TileData kind, int dc, int dr, GridTile a, GridTile b)
    {
        int count = 0;
        for (int c = from.column + dc, r = from.row + dr; c >= 0 && r >= 0 && c < _grids.Count && r < _grids[c].Count; c += dc, r += dr)
        {
            if (KindAt(_grids[c][r], a, b) != kind)
            {
                break;
            }
            count++;
        }
        return count;
    }

    /// <summary>
    /// The matchable kind in a cell, with the tiles of cells a and b swapped; null for none.
    /// </summary>
    private TileData KindAt(GridTile grid, GridTile a, GridTile b)
    {
        GridTile source = grid == a ? b : grid == b ? a : grid;
        return source.HasTile() && source.tile.IsMatchable() ? source.tile.tileData : null;
    }
}
