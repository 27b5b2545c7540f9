using System.Collections.Generic;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// Decides which bomb a match makes: a line of five or more a rainbow, lines that cross (an L or a T) an area bomb, a
/// line of four a stripe bomb across it. The bomb takes the cell of the tile the player moved into the match, or of the
/// tile where the lines cross.
/// </summary>
public class SmartBombController
{
    [Inject] private MatchThreeAssets _matchThreeAssets;

    /// <summary>
    /// The two tiles of the player's last swap, until the board has settled.
    /// </summary>
    public SwapTilePair swapPair;

    /// <summary>
    /// Null when the match makes no bomb, or has no plain tile to stand in for one.
    /// </summary>
    public SmartBomb GetSmartBomb(Solution solution)
    {
        int across = 0, down = 0;
        Tile crossing = null;
        foreach (Tile tile in solution)
        {
            int tileAcross = Run(solution, tile, 1, 0), tileDown = Run(solution, tile, 0, 1);
            across = System.Math.Max(across, tileAcross);
            down = System.Math.Max(down, tileDown);
            if (tileAcross >= 3 && tileDown >= 3) crossing = tile;
        }
        ExplosiveType type;
        if (across >= 5 || down >= 5) type = ExplosiveType.RAINBOW;
        else if (crossing != null) type = ExplosiveType.AREA;
        else if (across == 4 || down == 4) type = ExplosiveType.STRIPE;
        else return null;

        Tile chosen = solution.Find(t => swapPair != null && swapPair.ContainTile(t) && IsPlain(t)) ?? (crossing != null && IsPlain(crossing) ? crossing : solution.Find(IsPlain));
        ExplosiveData explosiveData = _matchThreeAssets.GetExplosiveData(type);
        if (chosen == null || explosiveData == null)
        {
            return null;
        }
        return new SmartBomb { explosiveData = explosiveData, chosenTile = chosen, matchDirection = across >= down ? MatchDirection.HORIZONTAL : MatchDirection.VERTICAL };
    }

    /// <summary>
    /// A bomb of the same kind (a rainbow swapped with a bomb turns a colour into that kind).
    /// </summary>
    public SmartBomb GetSmartBomb(ExplosiveTile explosive)
    {
        return new SmartBomb { explosiveData = explosive.ExplosiveData };
    }

    private static bool IsPlain(Tile tile)
    {
        return !tile.IsExplosive && !tile.HasDecoration();
    }

    /// <summary>
    /// The tiles of the solution in an unbroken line through the tile along the axis.
    /// </summary>
    private static int Run(List<Tile> solution, Tile tile, int dc, int dr)
    {
        int count = 1;
        for (int sign = -1; sign <= 1; sign += 2)
        {
            for (int step = 1; solution.Exists(t => t.column == tile.column + sign * step * dc && t.row == tile.row + sign * step * dr); step++)
            {
                count++;
            }
        }
        return count;
    }
}
