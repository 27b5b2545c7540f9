/*
 * One win-level tier: a winLevelCount, which defaults to 1, paired with a list of
 * WinLevelRewardAmountData.
 */
using System;
using System.Collections.Generic;

namespace Fentaza.Dreamscapes
{
    [System.Serializable]
    public class WinLevelRewardData
    {
        public int winLevelCount = 1;
        public List<WinLevelRewardAmountData> rewards;

        //Json
        public WinLevelRewardData()
        {
            winLevelCount = 1;
            rewards = new List<WinLevelRewardAmountData>();
        }

        /// <summary>
        /// Stores the given list as is, so a null argument stays null, whereas the parameterless
        /// constructor creates an empty list.
        /// </summary>
        public WinLevelRewardData(int winLevelCount, List<WinLevelRewardAmountData> winLevelAmountDataList)
        {
            this.winLevelCount = winLevelCount;
            this.rewards = winLevelAmountDataList;
        }
    }
}
