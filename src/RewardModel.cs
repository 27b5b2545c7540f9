/*
 * Reward entry that implements IRewardData over its rewardID and amount fields. Under
 * DataContract, Newtonsoft.Json serializes only DataMember members, so the two properties are not
 * written as separate JSON keys.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization;
using Fentaza.Dreamscapes;


[DataContract]
public class RewardModel : IRewardData
{
    [DataMember]
    public IAPPrizeType rewardID;

    [DataMember]
    public int amount;

    public override string ToString()
    {
        string text =
        @"
            >>
            rewardID: {0}
            count: {1}
            >>
        ";
        return string.Format(text, rewardID, amount);
    }

    public IAPPrizeType RewardType
    {
        get { return rewardID; }
        set { rewardID = value; }
    }

    public int Amount
    {
        get { return amount; }
        set { amount = value; }
    }
}
