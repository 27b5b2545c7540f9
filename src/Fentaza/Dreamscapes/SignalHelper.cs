/*
 * Declares Zenject signal types: IAPSuccessSignal carries IAPPrizeData, and EnvironmentSignal only
 * groups the decoration signals, whose type parameters are the payload each Fire passes to
 * subscribers.
 */
using Zenject;

namespace Fentaza.Dreamscapes
{
    public class IAPSuccessSignal : Signal<IAPSuccessSignal, IAPPrizeData> { }
    public class EnvironmentSignal
    {
        public class ChangeDecorationSignal : Signal<ChangeDecorationSignal> { }
        public class RewardDaySignal : Signal<RewardDaySignal, RewardDayData> { }
        public class DecorateBeginSignal : Signal<DecorateBeginSignal, string> { }
        /// <summary>
        /// Carries a string and a bool, in that order.
        /// </summary>
        public class DecorateFinishSignal : Signal<DecorateFinishSignal, string, bool> { }
        public class DecorateEditSignal : Signal<DecorateEditSignal, string> { }
        public class DecorateStateBeginSignal : Signal<DecorateStateBeginSignal, string> { }
        public class DecorateStateFinishSignal : Signal<DecorateStateFinishSignal, string> { }
    }
}
