/*
 * Records the level reached for a challenge id in memory, overwriting any earlier level for that
 * id.
 */
using Zenject;

namespace Fentaza.Dreamscapes
{
    public class PlayerPeriodicChallengeDataMutator
    {
        [Inject] private PlayerPeriodicChallengeDataContainer playerPeriodicChallengeDataContainer;

        public void SetLevel(string challengeId, int level)
        {
            playerPeriodicChallengeDataContainer.challengeLevel[challengeId] = level;
        }
    }
}
