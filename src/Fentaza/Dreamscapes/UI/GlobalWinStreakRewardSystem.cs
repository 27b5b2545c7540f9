using System;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The rewards for winning levels in a row while a win-streak event runs. Each win counts on the streak, any other
    /// end of a level breaks it. Reaching a tier's streak grants its rewards once per event: the streak already
    /// rewarded is kept, and a new event starts both counts anew.
    /// </summary>
    public class GlobalWinStreakRewardSystem : IInitializable, IDisposable
    {
        [Inject] private PlayerStateData playerStateData;
        [Inject] private PlayerStateDataMutator playerStateDataMutator;
        [Inject] private RewardClaimerSystem rewardClaimerSystem;
        [Inject] private BookKeepingLoadData bookKeepingLoadData;
        [Inject] private MatchThreeSignal.EndPlaySignal endPlaySignal;

        public void Initialize()
        {
            endPlaySignal.Listen(HandleEndPlay);
        }

        public void Dispose()
        {
            endPlaySignal.Unlisten(HandleEndPlay);
        }

        public void StartEvent(string eventId, WinStreakRewardActionData eventData)
        {
            bookKeepingLoadData.winStreakEventData = eventData;
            if (playerStateData.playerWinStreakLastEventId.Value != eventId)
            {
                playerStateData.playerWinStreakLastEventId.Value = eventId;
                playerStateDataMutator.SetWinStreakCount(0);
                playerStateDataMutator.SetWinStreakResetableCount(0);
            }
        }

        public WinStreakRewardActionData GetCurrentWinStreakRewardActionData()
        {
            return bookKeepingLoadData.winStreakEventData;
        }

        /// <summary>
        /// True while the event runs and the current streak is one of its tiers.
        /// </summary>
        public bool IsWinStreakRewardForCurrentWinStreak()
        {
            return CurrentTier() != null;
        }

        private WinStreakRewardData CurrentTier()
        {
            WinStreakRewardActionData eventData = bookKeepingLoadData.winStreakEventData;
            if (eventData == null || !eventData.IsDateValid())
            {
                return null;
            }
            return eventData.winStreakData.Find(tier => tier.winStreakCount == playerStateData.playerWinStreakCount.Value);
        }

        private void HandleEndPlay(MatchThreeSignal.EndPlaySignal.EndPlaySource source)
        {
            if (source != MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN)
            {
                playerStateDataMutator.SetWinStreakCount(0);
                return;
            }
            int streak = playerStateData.playerWinStreakCount.Value + 1;
            playerStateDataMutator.SetWinStreakCount(streak);
            WinStreakRewardData tier = CurrentTier();
            if (tier != null && streak > playerStateData.playerWinStreakResetableCount.Value)
            {
                rewardClaimerSystem.ClaimRewardList(tier.rewards);
                playerStateDataMutator.SetWinStreakResetableCount(streak);
            }
        }
    }
}
