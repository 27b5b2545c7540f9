namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// What analytics records for a booster: one used on the board during play (the shovels) or one taken into a level.
    /// </summary>
    public static class AnalyticsUtility
    {
        public static AnalyticsConst.CoinUsageGoal Booster_GetCoinUsageBooster(BoosterType boosterType)
        {
            return IsInGame(boosterType) ? AnalyticsConst.CoinUsageGoal.IN_GAME_BOOSTER : AnalyticsConst.CoinUsageGoal.PRE_GAME_BOOSTER;
        }

        public static AnalyticsConst.IAPSource IAP_GetIAPSourceForBooster(BoosterType boosterType)
        {
            return IsInGame(boosterType) ? AnalyticsConst.IAPSource.IN_GAME_BOOSTER : AnalyticsConst.IAPSource.PRE_GAME_BOOSTER;
        }

        private static bool IsInGame(BoosterType boosterType)
        {
            return boosterType == BoosterType.SHOVEL || boosterType == BoosterType.SHOVEL_STRIPE || boosterType == BoosterType.SHOVEL_AREA;
        }
    }
}
