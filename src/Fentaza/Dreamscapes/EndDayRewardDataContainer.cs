/*
 * Looks up the rewards for an area and day pair. List.Find returns the first matching entry, so
 * later duplicates are ignored. With no match, the shared defaultRewards list is returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    [Serializable]
    public class EndDayRewardDataContainer
    {
        public List<GenericReward> defaultRewards;
        public List<EndDayRewardData> endDayRewardDataList;

        public List<GenericReward> GetEndDayReward(int area, int day)
        {
            var data = endDayRewardDataList.Find(x => (x.areaIndex) == area && (x.dayIndex == day));

            if (data != null)
            {
                return data.Rewards;
            }

            return defaultRewards;
        }
    }
}
