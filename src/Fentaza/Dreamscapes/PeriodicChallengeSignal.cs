/*
 * Groups the periodic challenge's Zenject signal types as nested classes, so each one is named
 * through PeriodicChallengeSignal. Only the life and level changes carry a payload; the rest are
 * bare notices for claiming rewards, finishing the challenge and checking levels.
 */
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The periodic-challenge signals; the life and level ones carry the challenge id.
    /// </summary>
    public class PeriodicChallengeSignal
    {
        public class LifeChangedSignal : Signal<LifeChangedSignal, string> { }
        public class LevelChangedSignal : Signal<LevelChangedSignal, string> { }
        public class PeriodicChallengeClaimRewardSignal : Signal<PeriodicChallengeClaimRewardSignal> { }
        public class PeriodicChallengeFinishedSignal : Signal<PeriodicChallengeFinishedSignal> { }
        public class PeriodicLevelCheckSignal : Signal<PeriodicLevelCheckSignal> { }
        public class PeriodicLevelCheckResultSignal : Signal<PeriodicLevelCheckResultSignal> { }
        public class PeriodicLevelUpdateConditionSignal : Signal<PeriodicLevelUpdateConditionSignal> { }
    }
}
