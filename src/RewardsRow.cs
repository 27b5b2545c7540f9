/*
 * Data-contract row holding the GenericReward list for the first Facebook link. The list has no
 * initializer, so it stays null until it is assigned or deserialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fentaza.Dreamscapes;

[Serializable]
[DataContract]
public class RewardsRow
{
    [DataMember]
    public List<GenericReward> firstFacebookLinkRewardList;
}
