/*
 * Serializable entry tying one area and day index pair to its list of rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    [Serializable]
    public class EndDayRewardData
    {
        public int areaIndex;
        public int dayIndex;
        public List<GenericReward> Rewards;
    }
}
