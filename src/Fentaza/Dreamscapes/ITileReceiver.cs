namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A board element that takes in the tiles that reach its cell.
    /// </summary>
    public interface ITileReceiver
    {
        GridTile BottomGrid { get; }

        bool ValidPullDiaognal { get; }
    }
}
