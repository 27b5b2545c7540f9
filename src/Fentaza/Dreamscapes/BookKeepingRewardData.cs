using System.Collections.Generic;
using UniRx;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// What the reward windows show next: the reward window's title and rewards, and the rewards of
    /// the day just completed (observed by the day-complete window).
    /// </summary>
    public class BookKeepingRewardData
    {
        public string rewardTitle;
        public List<IRewardViewData> rewardViewData = new List<IRewardViewData>();
        public ReactiveCollection<IRewardViewData> dayCompleteRewardViewData = new ReactiveCollection<IRewardViewData>();

        public void SetRewardTitle(string title)
        {
            rewardTitle = title;
        }

        public void SetRewardViewData(List<IRewardViewData> rewards)
        {
            rewardViewData = rewards;
        }

        public void SetDayCompleteRewardViewData(List<IRewardViewData> rewards)
        {
            dayCompleteRewardViewData.Clear();
            foreach (IRewardViewData reward in rewards)
            {
                dayCompleteRewardViewData.Add(reward);
            }
        }
    }
}
