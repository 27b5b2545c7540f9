/*
 * Tracks quests the player has yet to see announced, stored in fields of the injected player quest
 * data. Zenject calls Initialize to create state and subscribe to quest-system events, and Dispose
 * to unsubscribe. Between those calls, added quests join the unseen-new list and a removed quest
 * becomes the last finished id.
 */
using System;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;
using Dreamscapes.Quest;
using UniRx;
using Zenject;

namespace Fentaza.Dreamscapes {

	public class BookKeepingQuestData : IInitializable, IDisposable {

		[Inject] private PlayerQuestData playerQuestData;
		[Inject] private BookKeepingAnalyticsData bookKeepingAnalyticsData;
		[Inject] private QuestSystem questSystem;

		public FinishedQuest finishedQuest;
		public ReactiveProperty<Quest> questNewTask;

		public BookKeepingQuestData () {}

		public ObscuredStringReactiveCollection lastAddedQuestId {
			get { return playerQuestData.unseenNewQuest; }
		}

		public string lastFinishedQuestId {
			get { return playerQuestData.unseenFinishQuest.Value; }
			set { playerQuestData.unseenFinishQuest.Value = value; }
		}

		public bool HavePendingAnimatedQuest {
			get {
				return lastAddedQuestId.Count > 0 || !string.IsNullOrEmpty(lastFinishedQuestId);
			}
		}

		public void Initialize() {
			this.finishedQuest = new FinishedQuest();
			questNewTask = new ReactiveProperty<Quest>();

			this.questSystem.onQuestAdded += OnQuestAdded;
			this.questSystem.onQuestRemoved += OnQuestRemoved;
		}

		public void Dispose() {
			this.questSystem.onQuestAdded -= OnQuestAdded;
			this.questSystem.onQuestRemoved -= OnQuestRemoved;
		}

		private void OnQuestAdded( string questId, Quest quest ) {
			// New quests are not recorded until the player has finished at least one quest, nor
			// while the quest system is not yet loaded.
			if( playerQuestData.finishedQuest.Count <= 0 )	return;

			if( this.questSystem.IsLoaded )
				lastAddedQuestId.Add(quest.questId);
		}

		private void OnQuestRemoved( string questId ) {
			if( lastAddedQuestId.Contains(questId) )
				lastAddedQuestId.Remove(questId);

			lastFinishedQuestId = questId;
		}

		public bool ShouldShowQuestWindow() {
			// True whenever the stored day differs from the day count for the current UTC time.
			return ! playerQuestData.lastDayQuestShown.Value.Equals( bookKeepingAnalyticsData.GetDayCount(  DateTime.UtcNow ) );
		}

	}
}
