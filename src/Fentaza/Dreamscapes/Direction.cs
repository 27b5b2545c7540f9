namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The eight ways a character can face on the map.
    /// </summary>
    public enum Direction
    {
        North,
        South,
        East,
        West,
        NorthEast,
        NorthWest,
        SouthEast,
        SouthWest
    }
}
