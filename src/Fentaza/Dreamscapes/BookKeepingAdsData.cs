namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Ad state kept while the app runs.
    /// </summary>
    public class BookKeepingAdsData
    {
    }
}
