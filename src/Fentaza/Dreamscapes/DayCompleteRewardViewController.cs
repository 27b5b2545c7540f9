using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// One reward cell of the day complete window: shows a reward through its DayCompleteRewardView.
    /// </summary>
    [RequireComponent(typeof(DayCompleteRewardView))]
    public class DayCompleteRewardViewController : MonoBehaviour
    {
        public void SetReward(IRewardViewData rewardData)
        {
            GetComponent<DayCompleteRewardView>().SetReward(rewardData);
        }
    }
}
