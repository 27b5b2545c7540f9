using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Saved periodic-challenge progress: the level reached in each challenge, by challenge id.
    /// </summary>
    public class PlayerPeriodicChallengeDataContainer
    {
        public Dictionary<string, int> challengeLevel = new Dictionary<string, int>();
    }
}
