using System.Collections.Generic;
using UniRx;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The periodic challenges that announcements start: each runs until its expiry date with a home-screen widget. The
    /// current one is shown; the one last won and the one that expired wait for the home screen to show their result.
    /// </summary>
    public class PeriodicChallengeSystem
    {
        [Inject] private BookKeepingLoadData bookKeepingLoadData;

        public readonly List<ReactiveProperty<PeriodicChallengeActionData>> periodicChallengeData = new List<ReactiveProperty<PeriodicChallengeActionData>>();
        public readonly ReactiveProperty<PeriodicChallengeActionData> currentPeriodicChallengeData = new ReactiveProperty<PeriodicChallengeActionData>();
        public readonly ReactiveProperty<PeriodicChallengeActionData> lastWinPeriodicChallengeData = new ReactiveProperty<PeriodicChallengeActionData>();
        public readonly ReactiveProperty<PeriodicChallengeActionData> expiryPeriodicChallengeData = new ReactiveProperty<PeriodicChallengeActionData>();

        public bool HasWinPeriodicChallenge
        {
            get { return lastWinPeriodicChallengeData.Value != null; }
        }

        public void AddPeriodicChallenge(PeriodicChallengeActionData challenge)
        {
            periodicChallengeData.Add(new ReactiveProperty<PeriodicChallengeActionData>(challenge));
            CheckPeriodicChallengeWidget();
        }

        /// <summary>
        /// Ends the challenges whose time is over (the last of them becomes the expired one) and gives each challenge
        /// left its widget until its expiry.
        /// </summary>
        public void CheckPeriodicChallengeWidget()
        {
            bookKeepingLoadData.widgetPeriodicChallengeList.Clear();
            foreach (var challenge in periodicChallengeData.ToArray())
            {
                if (!challenge.Value.IsDateValid())
                {
                    periodicChallengeData.Remove(challenge);
                    expiryPeriodicChallengeData.Value = challenge.Value;
                }
                else
                {
                    bookKeepingLoadData.widgetPeriodicChallengeList.Add(new WidgetViewModelData { endDate = challenge.Value.ExpiryDate });
                }
            }
        }
    }
}
