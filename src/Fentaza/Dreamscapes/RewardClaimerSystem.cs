using System.Collections.Generic;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Grants rewards to the player: coins to the player state, unlimited-life seconds to the
    /// player's lives.
    /// </summary>
    public class RewardClaimerSystem
    {
        [Inject] private PlayerStateDataMutator playerStateDataMutator;
        [Inject] private LifeSystem lifeSystem;

        public void ClaimRewardList(IEnumerable<IRewardData> rewards)
        {
            foreach (IRewardData reward in rewards)
            {
                switch (reward.RewardType)
                {
                    case IAPPrizeType.COIN:
                        playerStateDataMutator.AddCoin(reward.Amount);
                        break;
                    case IAPPrizeType.UNLIMITED_LIVES:
                        lifeSystem.AddUnlimitedLifeRemainingTime(LifeSystem.PlayerLifeId, reward.Amount);
                        break;
                }
            }
        }
    }
}
