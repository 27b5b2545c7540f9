namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A list element that can be put back to its empty state.
    /// </summary>
    public interface IResetAble
    {
        void Reset();
    }
}
