/*
 * Applies changes to the injected PlayerQuestData: it replaces, adds to or removes from the
 * active, finished and unseen-new quest collections. It also sets single values for the previous
 * quest id, the last day a quest was shown, and the unseen finished quest. A finished-quest query
 * reads the same data.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Zenject;

namespace Fentaza.Dreamscapes
{
    public class PlayerQuestDataMutator
    {
        [Inject] private PlayerQuestData playerQuestData;
        [Inject] private BookKeepingAnalyticsData bookKeepingAnalyticsData;

        public void SetActiveQuest(ObscuredStringReactiveCollection val)
        {
            // Replaces the collection object. Holders of the previous instance do not see later
            // changes made through this class.
            playerQuestData.activeQuest = val;
        }

        public void SetActiveQuest(List<string> val)
        {
            // Wraps the list in a new collection and replaces the current one.
            playerQuestData.activeQuest = new ObscuredStringReactiveCollection(val);
        }

        public void AddActiveQuest(string val)
        {
            playerQuestData.activeQuest.Add(val);
        }

        public void RemoveActiveQuest(string val)
        {
            playerQuestData.activeQuest.Remove(val);
        }

        public void SetFinishedQuest(ObscuredStringReactiveCollection val)
        {
            playerQuestData.finishedQuest = val;
        }

        public void SetFinishedQuest(HashSet<string> val)
        {
            // Builds from a HashSet, whose enumeration order is not defined, so the collection's
            // order is not guaranteed.
            playerQuestData.finishedQuest = new ObscuredStringReactiveCollection(val);
        }

        public void AddFinishedQuest(string val)
        {
            playerQuestData.finishedQuest.Add(val);
        }

        public void RemoveFinishedQuest(string val)
        {
            playerQuestData.finishedQuest.Remove(val);
        }

        public void SetPreviousQuestId(string val)
        {
            playerQuestData.previousQuestId.Value = val;
        }

        public void SetLastDayQuestShown(int val)
        {
            playerQuestData.lastDayQuestShown.Value = val;
        }

        public void SetLastDayQuestShownToCurrentDay()
        {
            // The day number comes from the analytics day count for the current UTC time, not
            // local time.
            playerQuestData.lastDayQuestShown.Value = bookKeepingAnalyticsData.GetDayCount(DateTime.UtcNow);
        }

        public bool IsQuestFinished(string val)
        {
            // Membership test on the finished collection, using the exact id string.
            return playerQuestData.finishedQuest.Contains(val);
        }


        public void SetUnseenFinishQuestId(string val)
        {
            // Holds a single id, while unseen new quests are held as a collection.
            playerQuestData.unseenFinishQuest.Value = val;
        }

        public void SetUnseenNewQuestId(List<string> val)
        {
            playerQuestData.unseenNewQuest =  new ObscuredStringReactiveCollection(val);
        }
    }
}
