using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The economy rows: life, coins and misc limits, booster prices, gameplay rewards and the
    /// rewarded-ads currencies. Each row starts with its built-in defaults.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GameEconomyConfig
    {
        [DataMember]
        public MiscRow miscRow;

        [DataMember]
        public BoostersRow boostersRow;

        [DataMember]
        public GameplayRow gameplayRow;

        [DataMember]
        public List<RewardedAdsCurrencyRow> RewardedAdsCurrencyConstant;

        /// <summary>
        /// What playing on costs and gives, by how many times the level was already lost; the last row
        /// serves every later loss.
        /// </summary>
        [DataMember]
        public List<PlayOnRewardData> playOnRewardData;

        [DataMember]
        public RewardedAdsPlayOnRow rewardedAdsPlayOnRow;

        /// <summary>
        /// The daily reward of each day in turn; after the last day it starts again.
        /// </summary>
        [DataMember]
        public List<GenericReward> dailyRewards;

        public GameEconomyConfig()
        {
            miscRow = new MiscRow();
            boostersRow = new BoostersRow();
            gameplayRow = new GameplayRow();
            RewardedAdsCurrencyConstant = new List<RewardedAdsCurrencyRow> { new RewardedAdsCurrencyRow { ID = "COINS" } };
            playOnRewardData = new List<PlayOnRewardData>
            {
                new PlayOnRewardData { playOnCost = 900, moveRuleExtend = gameplayRow.addTurnPerContinue, timeRuleExtend = 15f, explosives = { new PlayOnRewardData.ExplosiveReward { explosiveType = ExplosiveType.STRIPE, amount = 1 } } },
                new PlayOnRewardData { playOnCost = 1900, moveRuleExtend = gameplayRow.addTurnPerContinue, timeRuleExtend = 15f, explosives = { new PlayOnRewardData.ExplosiveReward { explosiveType = ExplosiveType.AREA, amount = 1 }, new PlayOnRewardData.ExplosiveReward { explosiveType = ExplosiveType.STRIPE, amount = 1 } } },
            };
            rewardedAdsPlayOnRow = new RewardedAdsPlayOnRow();
            rewardedAdsPlayOnRow.adsPlayOnRewardData.moveRuleExtend = gameplayRow.addTurnPerContinue;
            rewardedAdsPlayOnRow.adsPlayOnRewardData.timeRuleExtend = 15f;
            dailyRewards = new List<GenericReward>
            {
                new GenericReward(IAPPrizeType.COIN, 50),
                new GenericReward(IAPPrizeType.COIN, 100),
                new GenericReward(IAPPrizeType.UNLIMITED_LIVES, 3600),
            };
        }
    }
}
