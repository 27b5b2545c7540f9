namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// One reward of a win-level tier: a prize type and its amount.
    /// </summary>
    [System.Serializable]
    public class WinLevelRewardAmountData : GenericReward
    {
    }
}
