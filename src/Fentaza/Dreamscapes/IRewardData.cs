namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A reward: what it gives and how much of it.
    /// </summary>
    public interface IRewardData
    {
        IAPPrizeType RewardType { get; }

        int Amount { get; }
    }
}
