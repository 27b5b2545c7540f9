using System;
using System.Collections.Generic;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;
using Newtonsoft.Json;
using UniRx;
using UnityEngine;
using Zenject;
using static InitialLoadSignal.AnnouncementSystemSignal;

/// <summary>
/// Loads the announcements when the game starts and hands them on: the local ones (Resources "Announcement Local
/// Data/Data") not met before, then the manifest (a JSON list of announcement ids) from the address the config names
/// and each announcement it lists. Periodic challenges, win-streak and win-level events go to their systems; the others
/// wait in BookKeepingLoadData for the home screen, unless the player chose not to see them today. An announcement
/// that can't be loaded is reported and skipped; a manifest that can't be loaded ends the loading.
/// </summary>
public class AnnouncementService : IInitializable
{
    [Inject] private AnnouncementConfigUtil announcementConfigUtil;
    [Inject] private BookKeepingLoadData bookKeepingLoadData;
    [Inject] private BookKeepingAnalyticsData bookKeepingAnalyticsData;
    [Inject] private PlayerDataManager playerDataManager;
    [Inject] private PeriodicChallengeSystem periodicChallengeSystem;
    [Inject] private GlobalWinStreakRewardSystem globalWinStreakRewardSystem;
    [Inject] private GlobalWinLevelRewardSystem globalWinLevelRewardSystem;

    [Inject] private ConfigStream_Start_Signal startSignal;
    [Inject] private ConfigStream_Progress_Signal progressSignal;
    [Inject] private ConfigStream_Success_Signal successSignal;
    [Inject] private ConfigStream_Error_Signal errorSignal;
    [Inject] private ConfigStream_End_Signal endSignal;

    public void Initialize()
    {
        foreach (TextAsset data in Resources.LoadAll<TextAsset>("Announcement Local Data/Data"))
        {
            var local = new LocalAnnouncement(data.text);
            if (!playerDataManager.IsLocalAnnouncementEncountered(local.GetId()))
            {
                bookKeepingLoadData.localAnnouncements.Enqueue(local);
            }
        }

        startSignal.Fire();
        ObservableWWW.GetWWW(announcementConfigUtil.ManifestURL).Subscribe(
            manifest =>
            {
                List<string> ids;
                try
                {
                    ids = JsonConvert.DeserializeObject<List<string>>(manifest.text);
                }
                catch (JsonException e)
                {
                    End(e);
                    return;
                }
                LoadAnnouncement(ids, 0);
            },
            End);
    }

    private void LoadAnnouncement(List<string> ids, int index)
    {
        if (index >= ids.Count)
        {
            successSignal.Fire();
            endSignal.Fire();
            return;
        }
        ObservableWWW.GetWWW(announcementConfigUtil.GetRawDataURL(ids[index])).Subscribe(
            data =>
            {
                try
                {
                    Hand(new Announcement(data.text));
                }
                catch (Exception e) when (e is JsonException || e is NullReferenceException || e is InvalidCastException)
                {
                    errorSignal.Fire(new InitialLoadError(ids[index] + ": " + e.Message));
                }
                progressSignal.Fire(new ProgressNotifier((index + 1f) / ids.Count, ids[index]));
                LoadAnnouncement(ids, index + 1);
            },
            e =>
            {
                errorSignal.Fire(new InitialLoadError(ids[index] + ": " + e.Message));
                LoadAnnouncement(ids, index + 1);
            });
    }

    private void Hand(Announcement announcement)
    {
        AnnouncementAction action = announcement.GetAction();
        switch (action.type)
        {
            case AnnouncementAction.PERIODIC_CHALLENGE:
                periodicChallengeSystem.AddPeriodicChallenge((PeriodicChallengeActionData)action.actionData);
                break;
            case AnnouncementAction.WIN_STREAK_REWARD:
                globalWinStreakRewardSystem.StartEvent(announcement.GetId(), (WinStreakRewardActionData)action.actionData);
                break;
            case AnnouncementAction.WIN_LEVEL_REWARD:
                globalWinLevelRewardSystem.StartEvent(announcement.GetId(), (WinLevelRewardActionData)action.actionData);
                break;
            default:
                if (playerDataManager.Announcement_GetDontShowDay(announcement.GetId()) != bookKeepingAnalyticsData.GetDayCount(DateTimeUtility.GetUtcNow()))
                {
                    bookKeepingLoadData.announcements.Enqueue(announcement);
                }
                break;
        }
    }

    private void End(Exception e)
    {
        errorSignal.Fire(new InitialLoadError(e.Message));
        endSignal.Fire();
    }
}
