using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The rewards given for a finished day, sent with EnvironmentSignal.RewardDaySignal.
    /// </summary>
    public class RewardDayData
    {
        public List<GenericReward> rewards;

        public RewardDayData(List<GenericReward> rewards)
        {
            this.rewards = rewards;
        }
    }
}
