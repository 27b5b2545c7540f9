namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The rewards of the win-level (gown) event, for a count of levels won while it runs.
    /// </summary>
    public class GlobalWinLevelRewardSystem
    {
    }
}
