using System.Collections.Generic;
using UniRx;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Data carried across scene loads: how the last level ended, the downloaded level manifest
    /// (empty while none was downloaded, so bundled levels are used), the announcements waiting
    /// for the home screen (remote and local, each shown in turn as currentAnnouncement), the
    /// running win-streak and win-level (gown) events, the offer shown now, whether the cloud save
    /// conflicts with this one, and the home screen's widgets (the periodic challenges' and the
    /// offers', each showing until its end date).
    /// </summary>
    public class BookKeepingLoadData
    {
        [Inject] private PlayerIAPData playerIAPData;

        public GameState lastGameState = GameState.ON_START;
        public List<LevelDataManifestModel> levelDataManifestContainer = new List<LevelDataManifestModel>();

        public ReactiveProperty<Announcement> currentAnnouncement = new ReactiveProperty<Announcement>();
        public Queue<Announcement> announcements = new Queue<Announcement>();
        public Queue<LocalAnnouncement> localAnnouncements = new Queue<LocalAnnouncement>();

        public WinStreakRewardActionData winStreakEventData;
        public WinLevelRewardActionData gownEventData;
        public bool cloudPlayerDataConflict;

        public ReactiveProperty<OfferBundle> currentIAPOffer = new ReactiveProperty<OfferBundle>();

        public ReactiveCollection<WidgetViewModelData> widgetList = new ReactiveCollection<WidgetViewModelData>();
        public List<WidgetViewModelData> widgetPeriodicChallengeList = new List<WidgetViewModelData>();
        public List<WidgetViewModelData> widgetIapOfferList = new List<WidgetViewModelData>();

        public bool IsAnnouncementDataExists
        {
            get { return announcements.Count > 0; }
        }

        public bool IsLocalAnnouncementDataExists
        {
            get { return localAnnouncements.Count > 0; }
        }

        public bool IsWinLevelRewardExists
        {
            get { return gownEventData != null; }
        }

        /// <summary>
        /// Shows the first announcement waiting, or none when none waits.
        /// </summary>
        public void ApplyAnnouncement()
        {
            currentAnnouncement.Value = announcements.Count > 0 ? announcements.Peek() : null;
        }

        public void DequeueAnnouncement()
        {
            if (announcements.Count > 0)
            {
                announcements.Dequeue();
            }
        }

        public void ApplyLocalAnnouncement()
        {
            currentAnnouncement.Value = localAnnouncements.Count > 0 ? localAnnouncements.Peek() : null;
        }

        public void SetCurrentIapOffer(OfferBundle offer)
        {
            currentIAPOffer.Value = offer;
        }

        /// <summary>
        /// The offer's widget shows for the offer's duration from when it was last shown.
        /// </summary>
        public void AddIapOfferWidget(OfferBundle offer)
        {
            widgetIapOfferList.Add(new WidgetViewModelData { endDate = playerIAPData.lastTimeShowOffer.AddSeconds(offer.duration) });
        }

        public void RefreshWidget()
        {
            widgetList.Clear();
            foreach (WidgetViewModelData widget in widgetPeriodicChallengeList) widgetList.Add(widget);
            foreach (WidgetViewModelData widget in widgetIapOfferList) widgetList.Add(widget);
        }

        public void DequeueLocalAnnouncement()
        {
            if (localAnnouncements.Count > 0)
            {
                localAnnouncements.Dequeue();
            }
        }
    }
}
