namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Tutorial state kept while the app runs.
    /// </summary>
    public class BookKeepingTutorialData
    {
    }
}
