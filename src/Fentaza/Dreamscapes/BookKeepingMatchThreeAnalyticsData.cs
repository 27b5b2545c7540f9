namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Per-level analytics counters kept while a level is played.
    /// </summary>
    public class BookKeepingMatchThreeAnalyticsData
    {
    }
}
