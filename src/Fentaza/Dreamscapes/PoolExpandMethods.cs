namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// What a pool does when every object is out: make one more, or take back the oldest.
    /// </summary>
    public enum PoolExpandMethods
    {
        OneAtATime,
        Oldest
    }
}
