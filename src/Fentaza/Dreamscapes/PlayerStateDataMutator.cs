using System;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The only writer and reader of PlayerStateData. Amounts are added as given; UseCoin also
    /// reports the spending. Watch-ads try counts and timestamps are kept per ads currency id.
    /// </summary>
    public class PlayerStateDataMutator
    {
        [Inject] private PlayerStateData playerStateData;
        [Inject] private PlayerDataManager playerDataManager;
        [Inject] private GlobalSignal.CoinUseSignal coinUseSignal;

        #region Language
        /// <summary>
        /// A language counts as saved once any code was stored, by the player's choice or the
        /// automatic pick.
        /// </summary>
        public bool IsLanguageSaved()
        {
            return !string.IsNullOrEmpty(playerStateData.currentLanguage.Value);
        }

        /// <summary>
        /// The saved code, or the default language while none is saved.
        /// </summary>
        public string GetSafeCurrentLanguage()
        {
            return IsLanguageSaved() ? (string)playerStateData.currentLanguage.Value : LocalizationSystem.defaultLanguage;
        }

        public void SetCurrentLanguage(string languageCode)
        {
            playerStateData.currentLanguage.Value = languageCode;
            playerDataManager.SaveCurrentLanguage();
        }
        #endregion Language

        #region Progress
        public void SetLevel(int level) { playerStateData.level.Value = level; }

        public void SetAreaProgress(int area) { playerStateData.currentAreaProgress.Value = area; }

        public void AddAreaProgress(int amount) { playerStateData.currentAreaProgress.Value += amount; }

        public void AddStar(int amount) { playerStateData.star.Value += amount; }
        #endregion Progress

        #region Coin
        public void AddCoin(int amount) { playerStateData.coin.Value += amount; }

        public bool IsCoinEnough(int amount) { return playerStateData.coin.Value >= amount; }

        /// <summary>
        /// Takes the coins whether or not there are enough; callers check IsCoinEnough first.
        /// </summary>
        public void UseCoin(int amount, AnalyticsConst.CoinUsageGoal goal)
        {
            playerStateData.coin.Value -= amount;
            coinUseSignal.Fire(amount, goal);
        }
        #endregion Coin

        #region Life
        public void SetLife(int life) { playerStateData.life.Value = life; }

        public void AddLife(int amount) { playerStateData.life.Value += amount; }
        #endregion Life

        #region Streaks
        public void SetEverPlayOn(bool value) { playerStateData.playerEverPlayOn.Value = value; }

        public void SetWinStreakCount(int count) { playerStateData.playerWinStreakCount.Value = count; }

        public void SetWinStreakResetableCount(int count) { playerStateData.playerWinStreakResetableCount.Value = count; }

        public void SetPlayerLoseStreakCount(int count) { playerStateData.playerLoseStreakCount.Value = count; }

        public void SetPlayerGownWinLevelCount(int count) { playerStateData.playerGownWinLevelCount.Value = count; }

        public void SetPlayerGownWinLevelLastClearedEventId(string eventId) { playerStateData.playerGownWinLevelLastClearedEventId.Value = eventId; }
        #endregion Streaks

        #region Ads
        public void SetLastPlayOnAdsTime(double unixTime) { playerStateData.lastPlayOnAds.Value = unixTime; }

        public void SetLastLoadoutAdsTime(int unixTime) { playerStateData.lastLoadoutAds.Value = unixTime; }

        public int GetWatchRewardAdsTryCount(string currencyId)
        {
            return playerStateData.watchRewardAdsTryCount.TryGetValue(currencyId, out int count) ? count : 0;
        }

        public void SetWatchRewardAdsTryCount(string currencyId, int count)
        {
            playerStateData.watchRewardAdsTryCount[currencyId] = count;
        }

        public void AddWatchRewardAdsTryCount(string currencyId, int amount)
        {
            SetWatchRewardAdsTryCount(currencyId, GetWatchRewardAdsTryCount(currencyId) + amount);
        }

        public double GetWatchRewardAdsLastChanged(string currencyId)
        {
            return playerStateData.watchRewardAdsLastChanged.TryGetValue(currencyId, out double time) ? time : 0;
        }

        public void SetWatchRewardAdsLastChanged(string currencyId, double unixTime)
        {
            playerStateData.watchRewardAdsLastChanged[currencyId] = unixTime;
        }

        /// <summary>
        /// An ad of this currency may be watched while a try is left.
        /// </summary>
        public bool IsValidToWatchRewardAds(string currencyId)
        {
            return GetWatchRewardAdsTryCount(currencyId) > 0;
        }
        #endregion Ads
    }
}
