namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A board element that owns cells a goal targets.
    /// </summary>
    public interface IImportantGrid
    {
    }
}
