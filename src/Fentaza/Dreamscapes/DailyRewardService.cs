using System;
using System.Collections.Generic;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The daily reward, claimed once a calendar day (UTC): the first claim of a day grants the next reward of the
    /// economy config's list and leaves it unseen for the home screen; another claim that day grants nothing. A claim
    /// dated before the last one fails.
    /// </summary>
    public class DailyRewardService
    {
        [Inject] private PlayerStateData playerStateData;
        [Inject] private GameEconomyConfig gameEconomyConfig;
        [Inject] private RewardClaimerSystem rewardClaimerSystem;
        [Inject] private BookKeepingDailyRewardData bookKeepingDailyRewardData;
        [Inject] private BookKeepingAnalyticsData bookKeepingAnalyticsData;
        [Inject] private GlobalSignal.ClaimDailyRewardSignal claimDailyRewardSignal;

        public void ClaimDailyReward(Action<DailyRewardResultData> onSuccess, Action<Exception> onError)
        {
            CustomClaimDailyReward(DateTimeUtility.GetUtcNow(), onSuccess, onError);
        }

        public void CustomClaimDailyReward(DateTime claimDate, Action<DailyRewardResultData> onSuccess, Action<Exception> onError)
        {
            int day = bookKeepingAnalyticsData.GetDayCount(claimDate);
            int lastDay = playerStateData.dailyRewardLastClaimDay.Value;
            if (day < lastDay)
            {
                onError(new ArgumentException("Claim date " + claimDate.ToString("d") + " is before the last claim"));
                return;
            }
            if (day == lastDay)
            {
                onSuccess(null);
                return;
            }

            List<GenericReward> rewards = gameEconomyConfig.dailyRewards;
            GenericReward reward = rewards[playerStateData.dailyRewardClaimCount.Value % rewards.Count];
            rewardClaimerSystem.ClaimRewardList(new[] { reward });
            playerStateData.dailyRewardLastClaimDay.Value = day;
            playerStateData.dailyRewardClaimCount.Value++;

            var result = new DailyRewardResultData(playerStateData.dailyRewardClaimCount.Value, reward);
            bookKeepingDailyRewardData.unseenDailyRewardResultData = result;
            claimDailyRewardSignal.Fire();
            onSuccess(result);
        }
    }
}
