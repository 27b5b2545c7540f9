using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Challenge config and per-level rewards, both built empty by the constructor.
    /// </summary>
    [System.Serializable]
    public class PeriodicChallengeData
    {
        public PeriodicChallengeConfigData configData;
        public List<LevelRewardData> levelRewardData;

        public PeriodicChallengeData()
        {
            configData = new PeriodicChallengeConfigData();
            levelRewardData = new List<LevelRewardData>();
        }

        /// <summary>
        /// Level count equals the number of reward entries; none when deserialization set the list to null.
        /// </summary>
        public int MaxLevel
        {
            get { return levelRewardData != null ? levelRewardData.Count : 0; }
        }

        /// <summary>
        /// Null-safe, because deserialization can set the list to null.
        /// </summary>
        public bool HasReward
        {
            get
            {
                return levelRewardData != null ? levelRewardData.Count > 0 : false;
            }
        }
    }
}
