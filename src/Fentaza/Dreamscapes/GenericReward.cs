/*
 * Serializable IRewardData holding an IAPPrizeType and an amount; the private fields are marked
 * SerializeField so Unity stores them, while the properties give read and write access.
 */
using System;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    [System.Serializable]
    public class GenericReward : IRewardData
    {
        [SerializeField]
        private IAPPrizeType rewardType;

        [SerializeField]
        private int amount;

        /// <summary>
        /// Parameterless constructor for serializers; the reward type keeps its enum default and
        /// the amount stays 0.
        /// </summary>
        public GenericReward()
        {

        }

        public GenericReward(IAPPrizeType rewardType, int amount)
        {
            this.rewardType = rewardType;
            this.amount = amount;
        }

        public IAPPrizeType RewardType
        {
            get { return rewardType; }
            set { rewardType = value; }
        }

        public int Amount
        {
            get { return amount; }
            set { amount = value; }
        }
    }
}
