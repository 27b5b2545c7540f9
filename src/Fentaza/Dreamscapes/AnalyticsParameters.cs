/*
 * Holds string constants used as parameter keys for analytics events, loosely grouped by currency,
 * match-three play, bombs, quests, purchases, periodic levels, scene loads and social features.
 * Because they are const, each value is copied into the reading code at compile time. Several
 * constants share one value, such as "source", "result", "coinGet", "clown" and
 * "levelUpdateCondition", so any two of them placed in one Dictionary collide on a single key.
 */
using Fentaza.Dreamscapes;

/// <summary>
/// This is script is contain string parameter name for analytics
/// </summary>

namespace Fentaza.Dreamscapes
{

    public class AnalyticsParameters
    {

        /// <summary>
        /// Key strings are case-sensitive as written. Most are lower camel case, and the exceptions
        /// are noted below.
        /// </summary>
        public const string UTC = "UTC";
        public const string dayCount = "dayCount";

        /// <summary>
        /// The key strings differ from the constant names: searches of event data must use currCoin
        /// and currDust.
        /// </summary>
        public const string currentCoin = "currCoin";
        public const string currentDust = "currDust";
        
        public const string playID = "playID";
        public const string iapID = "iapID";
        public const string buildTag = "buildTag";
        public const string questID = "questID";

        public const string analyticsVersion = "analyticsVersion";

        /// <summary>
        /// Also shortened: the key is currLives, which matches the curr prefix of the
        /// periodic-level group.
        /// </summary>
        public const string currentLives = "currLives";
        public const string levelID = "levelID";
        public const string shovel = "shovel";
        public const string musicianWizard = "musicianWizard";
        public const string clown = "clown";
        public const string doubleArcher = "doubleArcher";
        /// <summary>
        /// These keys are capitalized, unlike most others, so case-sensitive lookups must use Goal,
        /// Move and GoalType exactly.
        /// </summary>
        public const string matchThreeGoal = "Goal";
        public const string matchThreeMove = "Move";
        public const string goalType = "GoalType";
        public const string limitUsed = "limitUsed";
        public const string endResult = "endResult";
        public const string durationPlay = "durationPlay";
        public const string limitLeft = "limitLeft";
        public const string playMode = "playMode";
        public const string coinGet = "coinGet";
        public const string addMove = "addMove";
        public const string rushDuration = "rushDuration";
        public const string reshuffleCountPerPlay = "reshuffleCountPerPlay";
        public const string goalLeft = "goalLeft";
        public const string goalRemaining = "goalRemaining";
        public const string objectDestroyed = "objectDestroyed";
        public const string noPlayOnDuration = "noPlayOnDuration";

        public const string bombID = "bombID";
        /// <summary>
        /// bombSource emits the generic key source. This is the same string as the iap,
        /// incentive-ad, click-log and periodic-check source constants.
        /// </summary>
        public const string bombSource = "source";
        public const string bombCount = "bombCount";

        public const string area = "area";
        public const string day = "day";
        public const string questNumber = "questNumber";
        public const string questName = "questName";
        public const string decoration = "decoration";

        public const string starDust = "starDust";

        public const string waitingTime = "waitingTime";
        public const string step = "step";
        public const string coinUsed = "coinUsed";
        public const string coinFor = "coinFor";
        public const string coinFrom = "coinFrom";

        public const string bundleID = "bundleID";
        public const string iapScheduleId = "iapScheduleId";
        public const string iapSource = "source";
        public const string iapDataSource = "dataSource";

        public const string tutorialID = "tutorialID";

        /// <summary>
        /// The incentAds and rewardDay prefixes exist only in the names. The strings equal coinGet,
        /// source and clown.
        /// </summary>
        public const string incentAdsCoinGet = "coinGet";
        public const string incentAdsSource = "source";

        public const string rewardDayCoinGet = "coinGet";
        public const string rewardDayClown = "clown";

        public const string isSkipped = "isSkipped";

        public const string liveAdd = "liveAdd";

        /// <summary>
        /// iapOfferType emits the bare key type, and clickLogPageId emits pageId.
        /// </summary>
        public const string iapOfferType = "type";
        public const string clickLogPageId = "pageId";

        public const string clickLogSource = "source";

        public const string announcementId = "announcementId";

        /// <summary>
        /// Emits result, the same string as adviceResult, periodicLevelCheckResult and
        /// configCheckResult.
        /// </summary>
        public const string tutorialResult = "result";

        public const string dialogueId = "dialogueId";

        /// <summary>
        /// Emits remainingTime without the iap prefix.
        /// </summary>
        public const string iapRemainingTime = "remainingTime";

        public const string rewardId = "rewardId";


        public const string adviceResult = "result";

        /// <summary>
        /// adviceBoosterId emits boosterId, which differs only in letter case from boosterID in the
        /// periodic group. Case-sensitive lookups treat the two as different keys.
        /// </summary>
        public const string adviceBoosterId = "boosterId";

        //Level Management Analytics
        public const string levelUpdate = "levelUpdate";
        public const string levelUpdateResult = "levelUpdateResult";
        public const string applicationEnvironment = "applicationEnvironment";
        public const string configVersion = "configVersion";
        public const string configTag = "configTag";

        //Periodic Level Analytics
        public const string currPeriodicLives = "currPeriodicLives";
        public const string milestoneID = "milestoneID";
        public const string boosterID = "boosterID";
        public const string boosterFrom = "boosterFrom";
        public const string boosterAmount = "boosterAmount";
        public const string currShovel = "currShovel";
        public const string currShovelStripe = "currShovelStripe";
        public const string currShovelArea = "currShovelArea";
        public const string currMusicianWizard = "currMusicianWizard";
        public const string currClown = "currClown";
        public const string currDoubleArcher = "currDoubleArcher";

        /// <summary>
        /// Same string as perioidicLevelUpdateCondition, so both constants name one key.
        /// </summary>
        public const string levelUpdateCondition = "levelUpdateCondition";

        public const string periodicLevelCheckSource = "source";
        public const string periodicLevelCheckResult = "result";
        public const string perioidicLevelUpdateCondition = "levelUpdateCondition";

        public const string configCheckResult = "result";

        public const string playOnType = "playOnType";
        public const string playOnCount = "playOnCount";

        public const string loseCount = "loseCount";

        public const string sceneFrom = "sceneFrom";
        public const string sceneTo = "sceneTo";
        public const string loadTime = "loadTime";

        public const string saveload = "saveload";
        public const string key = "key";
        public const string liveopsName = "liveopsName";

        public const string winKey = "winKey";

        public const string facebookLogin = "facebookLogin";
        public const string facebookId = "facebookId";

        public const string xtralifeId = "xtralifeId";

        public const string isSugarRushSkip = "isSugarRushSkip";
        public const string lvCleared = "lvCleared";

        public const string isRV = "isRV";
        public const string rvReward = "rvReward";

        public const string rewardName = "rewardName";
        public const string rewardAmount = "rewardAmount";

        public const string sendSocialEventCount = "sendSocialEventCount";
        public const string receivedSocialEventCount = "receivedSocialEventCount";

        public const string claimLifeCount = "claimLifeCount";
        public const string socialEventType = "socialEventType";

        public const string dealName = "dealName";
    }
}
