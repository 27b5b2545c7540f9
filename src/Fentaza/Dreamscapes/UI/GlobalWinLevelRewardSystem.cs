using System;
using Zenject;

namespace Fentaza.Dreamscapes.UI
{
    /// <summary>
    /// The rewards of the win-level (gown) event: levels won while it runs are counted, and each tier's rewards are
    /// granted once, when the count reaches it. At the top tier the event is completed and counts no more; a new event
    /// starts the count anew.
    /// </summary>
    public class GlobalWinLevelRewardSystem : IInitializable, IDisposable
    {
        [Inject] private PlayerStateData playerStateData;
        [Inject] private PlayerStateDataMutator playerStateDataMutator;
        [Inject] private RewardClaimerSystem rewardClaimerSystem;
        [Inject] private BookKeepingLoadData bookKeepingLoadData;
        [Inject] private BookKeepingUIWinLevelData bookKeepingUIWinLevelData;
        [Inject] private MatchThreeSignal.EndPlaySignal endPlaySignal;

        public void Initialize()
        {
            endPlaySignal.Listen(HandleEndPlay);
        }

        public void Dispose()
        {
            endPlaySignal.Unlisten(HandleEndPlay);
        }

        public void StartEvent(string eventId, WinLevelRewardActionData eventData)
        {
            bookKeepingLoadData.gownEventData = eventData;
            if (playerStateData.playerGownWinLevelLastEventId.Value != eventId)
            {
                playerStateData.playerGownWinLevelLastEventId.Value = eventId;
                playerStateDataMutator.SetPlayerGownWinLevelCount(0);
                bookKeepingUIWinLevelData.isNewGownEvent = true;
            }
        }

        public bool IsWinLevelCountCompleted()
        {
            WinLevelRewardActionData eventData = bookKeepingLoadData.gownEventData;
            return eventData != null && playerStateData.playerGownWinLevelCount.Value >= eventData.TopWinLevel;
        }

        private void HandleEndPlay(MatchThreeSignal.EndPlaySignal.EndPlaySource source)
        {
            WinLevelRewardActionData eventData = bookKeepingLoadData.gownEventData;
            if (source != MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN || eventData == null || !eventData.IsDateValid() || IsWinLevelCountCompleted())
            {
                return;
            }
            int count = playerStateData.playerGownWinLevelCount.Value + 1;
            playerStateDataMutator.SetPlayerGownWinLevelCount(count);
            WinLevelRewardData tier = eventData.winCountRewardData.Find(t => t.winLevelCount == count);
            if (tier != null)
            {
                rewardClaimerSystem.ClaimRewardList(tier.rewards);
            }
        }
    }
}
