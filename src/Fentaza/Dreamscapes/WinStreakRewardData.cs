/*
 * One win-streak tier: a winStreakCount, which defaults to 1, paired with a list of
 * WinStreakRewardAmountData.
 */
using System;
using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    [System.Serializable]
    public class WinStreakRewardData
    {
        public int winStreakCount = 1;
        public List<WinStreakRewardAmountData> rewards;

        //Json
        public WinStreakRewardData()
        {
            winStreakCount = 1;
            rewards = new List<WinStreakRewardAmountData>();
        }

        /// <summary>
        /// Stores the given list as is, so a null argument stays null, whereas the parameterless
        /// constructor creates an empty list.
        /// </summary>
        public WinStreakRewardData(int winStreakCount, List<WinStreakRewardAmountData> winStreakAmountDataList)
        {
            this.winStreakCount = winStreakCount;
            this.rewards = winStreakAmountDataList;
        }

    }
}
