namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The rewards for winning levels in a row.
    /// </summary>
    public class GlobalWinStreakRewardSystem
    {
    }
}
