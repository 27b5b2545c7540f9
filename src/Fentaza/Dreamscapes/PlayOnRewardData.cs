using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// What playing on costs and gives: coins, extra moves or seconds, and bombs put on the board.
    /// </summary>
    [Serializable, DataContract]
    public class PlayOnRewardData
    {
        [Serializable, DataContract]
        public class ExplosiveReward
        {
            [DataMember] public ExplosiveType explosiveType;
            [DataMember] public int amount;
        }

        [DataMember] public int playOnCost;
        [DataMember] public int moveRuleExtend;
        [DataMember] public float timeRuleExtend;
        [DataMember] public List<ExplosiveReward> explosives = new List<ExplosiveReward>();
    }
}
