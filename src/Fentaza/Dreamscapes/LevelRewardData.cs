using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The rewards for winning one level of a periodic challenge.
    /// </summary>
    [System.Serializable]
    public class LevelRewardData
    {
        public int level;
        public List<GenericReward> rewards;
    }
}
