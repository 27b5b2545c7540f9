/*
 * Shows one reward: SetReward puts the reward sprite in imageReward and the amount in textAmount,
 * using plain ToString with no formatting applied here.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using Fentaza.Dreamscapes;

public class DayCompleteRewardView : PrefabBasedMono
{
    public Image imageReward;
    public Text textAmount;
    public override void Reset()
    {
    }

    public void SetReward(IRewardViewData rewardData)
    {
        imageReward.sprite = rewardData.RewardSprite;
        textAmount.text = rewardData.RewardAmount.ToString();
    }

}
