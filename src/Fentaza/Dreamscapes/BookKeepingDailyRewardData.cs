using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Daily reward state kept while the app runs, read by the home screen: whether the player's level shows the daily
    /// reward, and the reward claimed that the player has not seen yet.
    /// </summary>
    public class BookKeepingDailyRewardData
    {
        [Inject] private PlayerStateData playerStateData;
        [Inject] private GameEconomyConfig gameEconomyConfig;

        public DailyRewardResultData unseenDailyRewardResultData;

        public bool IsLevelValidForDailyReward
        {
            get { return playerStateData.level.Value >= gameEconomyConfig.miscRow.dailyRewardUILevel; }
        }
    }
}
