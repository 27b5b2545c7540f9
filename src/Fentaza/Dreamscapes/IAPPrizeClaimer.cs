using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Grants the prizes of a bought product and counts the purchase. Callers claim only after the store
    /// reported the purchase paid.
    /// </summary>
    public class IAPPrizeClaimer
    {
        [Inject] private RewardClaimerSystem rewardClaimerSystem;
        [Inject] private PlayerAnalyticsData playerAnalyticsData;

        public void ClaimPrize(IAPPrizeData iapPrizeData)
        {
            rewardClaimerSystem.ClaimRewardList(iapPrizeData.iapPrizes);
            playerAnalyticsData.iapCount.Value++;
        }
    }
}
