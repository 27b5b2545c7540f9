/*
 * Defines the fields PlayerDataManager saves under the PlayerStateData section, one JSON key per
 * field name. The initializers are the values a new player starts with, for example level 1 and 5
 * lives.
 */
using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The main save record. Every field is reactive, so PlayerDataEventListener can save each one
    /// as it changes; PlayerStateDataMutator is the only writer. Timestamps are unix seconds.
    /// </summary>
    public class PlayerStateData
    {
        /// <summary>
        /// Field names are the JSON keys. Renaming one orphans its saved value and breaks the save
        /// in PlayerDataManager that names it as a string.
        /// </summary>
        public ObscuredIntReactiveProperty level = new ObscuredIntReactiveProperty(1);
        public ObscuredIntReactiveProperty life = new ObscuredIntReactiveProperty(5);
        public ObscuredDoubleReactiveProperty lifeLastChanged = new ObscuredDoubleReactiveProperty(0);
        public ObscuredIntReactiveProperty coin = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty star = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty currentAreaProgress = new ObscuredIntReactiveProperty(0);
        /// <summary>
        /// Empty until a code is stored; the mutator treats empty as no language chosen.
        /// </summary>
        public ObscuredStringReactiveProperty currentLanguage = new ObscuredStringReactiveProperty(string.Empty);
        public ObscuredBoolReactiveProperty isFirstTime = new ObscuredBoolReactiveProperty(true);
        public ObscuredBoolReactiveProperty isEverSignOutGoogleServices = new ObscuredBoolReactiveProperty(false);
        public ObscuredBoolReactiveProperty playerEverPlayOn = new ObscuredBoolReactiveProperty(false);
        public ObscuredDoubleReactiveProperty lastPlayOnAds = new ObscuredDoubleReactiveProperty(0);
        public ObscuredDoubleReactiveProperty lastLoadoutAds = new ObscuredDoubleReactiveProperty(0);
        public ObscuredDoubleReactiveProperty unlimitedLifeRemainingTime = new ObscuredDoubleReactiveProperty(0);
        public ObscuredDoubleReactiveProperty unlimitedLifeLastUpdate = new ObscuredDoubleReactiveProperty(0);
        public ObscuredIntReactiveProperty playerWinStreakCount = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty playerWinStreakResetableCount = new ObscuredIntReactiveProperty(0);
        public ObscuredStringReactiveProperty playerWinStreakLastEventId = new ObscuredStringReactiveProperty(string.Empty);
        public ObscuredIntReactiveProperty playerLoseStreakCount = new ObscuredIntReactiveProperty(0);
        public ObscuredIntReactiveProperty playerGownWinLevelCount = new ObscuredIntReactiveProperty(0);
        public ObscuredStringReactiveProperty playerGownWinLevelLastEventId = new ObscuredStringReactiveProperty(string.Empty);
        public ObscuredStringReactiveProperty playerGownWinLevelLastClearedEventId = new ObscuredStringReactiveProperty(string.Empty);
        /// <summary>
        /// These start at -1 and 0. No single-field save names them, so they reach disk only
        /// through whole-record saves such as SavePlayerStateData or SavePlayerClaimReward.
        /// </summary>
        public ObscuredIntReactiveProperty dailyRewardLastClaimDay = new ObscuredIntReactiveProperty(-1);
        public ObscuredIntReactiveProperty dailyRewardClaimCount = new ObscuredIntReactiveProperty(0);
        /// <summary>
        /// Plain dictionaries raise no change notification. A change reaches disk only when
        /// SaveWatchRewardAdsTryCount or SaveWatchRewardAdsLastChanged is called on
        /// PlayerDataManager, or through a whole-record save. On load, the saved dictionary
        /// replaces the field's instance.
        /// </summary>
        public Dictionary<string, int> watchRewardAdsTryCount = new Dictionary<string, int>();
        public Dictionary<string, double> watchRewardAdsLastChanged = new Dictionary<string, double>();
    }
}
