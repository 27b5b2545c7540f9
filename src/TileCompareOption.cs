/// <summary>
/// Which neighbour Tile.GetNeighbourTile returns: any tile, or only one of the same kind.
/// </summary>
public enum TileCompareOption
{
    ALL,
    SAME
}
