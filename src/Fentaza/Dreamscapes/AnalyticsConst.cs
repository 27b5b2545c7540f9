namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The values analytics events carry: where coins, boosters, bombs and purchases come from
    /// and go to. Signals and book-keeping data use them as their payload types.
    /// </summary>
    public static class AnalyticsConst
    {
        public enum TutorialResult { YES }

        public enum CoinSource { }

        public enum CoinUsageGoal { ADD_MOVE, CHANGE_DECORATION, IN_GAME_BOOSTER, PRE_GAME_BOOSTER }

        public enum IAPSource { ADD_MOVE, CHANGE_DECORATION, IN_GAME_BOOSTER, PRE_GAME_BOOSTER }

        public enum IAPOfferType { OFFER_VIEW, OFFER_REJECTED }

        public enum BoosterFrom { COMPLETE_DAY }

        public enum BoosterRvRewardType { }

        public enum BombType { }

        public enum BombSource { MATCH, BONUS_RULE, CLOWN }

        public enum AddBonusMoveSource { }

        public enum PlayOnSelection { FREE, PURCHASED, ADS }

        public enum SaveLoadType { }

        public enum SocialEventType { }

        /// <summary>
        /// The names analytics gives to the game's assets: the home's tutorial sequences by their asset name.
        /// </summary>
        public static class TranslateString
        {
            public static readonly System.Collections.Generic.Dictionary<string, string> EnvironmentTutorialDictionary =
                new System.Collections.Generic.Dictionary<string, string>();
        }
    }
}
