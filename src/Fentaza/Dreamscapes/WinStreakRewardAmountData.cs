namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// One reward of a win-streak tier: a prize type and its amount.
    /// </summary>
    [System.Serializable]
    public class WinStreakRewardAmountData : GenericReward
    {
    }
}
