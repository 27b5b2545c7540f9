namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The line of the match that made a bomb.
    /// </summary>
    public enum MatchDirection
    {
        HORIZONTAL,
        VERTICAL
    }
}
