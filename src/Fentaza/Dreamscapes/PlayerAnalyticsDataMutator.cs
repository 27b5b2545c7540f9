namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Writer of PlayerAnalyticsData; bound with the other mutators, no caller writes through it yet.
    /// </summary>
    public class PlayerAnalyticsDataMutator
    {
    }
}
