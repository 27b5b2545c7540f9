namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Why the player cannot go on: no level or no quest left.
    /// </summary>
    public enum ProgressMaxReason
    {
        LEVEL,
        QUEST
    }
}
