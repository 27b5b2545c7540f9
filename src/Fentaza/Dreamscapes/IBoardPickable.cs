namespace Fentaza.Dreamscapes.Editor
{
    /// <summary>
    /// Level data whose second cell the level editor picks on the board (a teleporter's spawner, a stream's target).
    /// </summary>
    public interface IBoardPickable
    {
        string pickLabel { get; }

        void OnPickState(int col, int row);
    }
}
