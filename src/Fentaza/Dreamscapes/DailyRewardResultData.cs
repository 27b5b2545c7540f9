namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A claimed daily reward: which claim it was (1 for the first) and what it gave.
    /// </summary>
    public class DailyRewardResultData
    {
        public int claimNumber;
        public GenericReward reward;

        public DailyRewardResultData(int claimNumber, GenericReward reward)
        {
            this.claimNumber = claimNumber;
            this.reward = reward;
        }
    }
}
