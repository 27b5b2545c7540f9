/*
 * Turns rewards and bought boosters into view data for the reward windows: a sprite and an amount
 * each, behind the private RewardViewData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The pictures of the rewards; turns rewards and bought boosters into what the reward windows show.
    /// </summary>
    [CreateAssetMenu(fileName = "Reward Sprite Data", menuName = "Dreamscapes/Reward Sprite Data")]
    public class RewardSpriteData : ScriptableObject
    {
        public Sprite coinSprite;
        public Sprite unlimitedLivesSprite;

        public List<IRewardViewData> ConvertRewardsToRewardViewDatas(List<IRewardData> rewards)
        {
            // Any prize type other than COIN takes unlimitedLivesSprite. There is one entry per
            // reward, in order, so an empty list gives an empty list.
            return rewards.ConvertAll<IRewardViewData>(r => new RewardViewData(r.RewardType == IAPPrizeType.COIN ? coinSprite : unlimitedLivesSprite, r.Amount));
        }

        public List<IRewardViewData> ConvertBoosterToRewardViewData(BoosterData booster, int amount)
        {
            // Always one entry, with the booster's own icon and the amount passed in.
            return new List<IRewardViewData> { new RewardViewData(booster.boosterIcon, amount) };
        }

        private class RewardViewData : IRewardViewData
        {
            public RewardViewData(Sprite sprite, int amount)
            {
                RewardSprite = sprite;
                RewardAmount = amount;
            }

            /// <summary>
            /// Set only by the constructor.
            /// </summary>
            public Sprite RewardSprite { get; private set; }
            public int RewardAmount { get; private set; }
        }
    }
}
