using Zenject;

namespace Fentaza.Dreamscapes
{
    public class PlayerLevelProgressSystem
    {
        [Inject] private PlayerStateData playerStateData;
        [Inject] private PlayerPeriodicChallengeDataContainer playerPeriodicChallengeData;

        /// <summary>
        /// The level the player plays next, counted from 1; with a challenge id, the level reached in that challenge.
        /// </summary>
        public int GetLevelValue(string stateId = null)
        {
            int level;
            if (stateId != null)
            {
                return playerPeriodicChallengeData.challengeLevel.TryGetValue(stateId, out level) ? level : 1;
            }
            return playerStateData.level.Value;
        }
    }
}
