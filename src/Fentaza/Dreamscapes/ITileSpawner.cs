namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Something that deals tiles into a cell of the board from outside it.
    /// </summary>
    public interface ITileSpawner
    {
        GridTile TopGrid { get; }

        bool RespawnTileForGrid(GridTile grid);
    }
}
