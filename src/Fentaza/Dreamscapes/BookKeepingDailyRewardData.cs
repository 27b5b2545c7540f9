namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Daily reward state kept while the app runs, read by the home screen.
    /// </summary>
    public class BookKeepingDailyRewardData
    {
    }
}
