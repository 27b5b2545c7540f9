using System;
using System.Collections.Generic;
using System.Linq;
using Fentaza.Dreamscapes;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

namespace Dreamscapes.Quest
{
	/// <summary>
	/// The quest progress of the player. Quest definitions come from the quest data file; which
	/// quests are active or finished lives in PlayerQuestData and is written only through
	/// PlayerQuestDataMutator. Removing a quest finishes it: it leaves the active list, joins the
	/// finished list and its dust cost is paid. Adding a finished quest's id again adds the quests
	/// it unlocks, those whose prerequisites are all finished.
	/// </summary>
	public class QuestSystem : IInitializable
	{
		public const string PATH_QUEST_DATA = "Data/QuestData";

		[Inject] private PlayerQuestData playerQuestData;
		[Inject] private PlayerQuestDataMutator playerQuestDataMutator;
		[Inject] private PlayerStateData playerStateData;
		[Inject] private PlayerStateDataMutator playerStateDataMutator;

		public event Action<string, Quest> onQuestAdded;
		public event Action<string> onQuestRemoved;

		/// <summary>
		/// True once the quest definitions are read.
		/// </summary>
		public bool IsLoaded { get; private set; }

		private readonly List<Quest> quests = new List<Quest>();
		private readonly Dictionary<string, Quest> questById = new Dictionary<string, Quest>();

		public void Initialize()
		{
			TextAsset questData = Resources.Load<TextAsset>(PATH_QUEST_DATA);
			foreach (QuestModelStructure row in JsonConvert.DeserializeObject<QuestModelStructure[]>(questData.text))
			{
				Quest quest = new Quest(row);
				quests.Add(quest);
				questById[quest.questId] = quest;
			}
			IsLoaded = true;
		}

		/// <summary>
		/// The day of the active quests, or of the last finished quest while none is active.
		/// </summary>
		public int CurrentDayIndex
		{
			get
			{
				List<Quest> activeQuests = GetAllActiveQuests();
				if (activeQuests.Count > 0)
					return activeQuests[0].Day;

				Quest previousQuest = GetQuest(playerQuestData.previousQuestId.Value);
				return previousQuest == null ? 0 : previousQuest.Day;
			}
		}

		/// <summary>
		/// Null for an empty id or one the quest data lacks (the latter is logged).
		/// </summary>
		public Quest GetQuest(string questId)
		{
			if (string.IsNullOrEmpty(questId))
				return null;

			Quest quest;
			if (!questById.TryGetValue(questId, out quest))
			{
				Debug.LogError("There is no quest with id = " + questId);
				return null;
			}
			return quest;
		}

		public List<Quest> GetAllActiveQuests()
		{
			return playerQuestData.activeQuest.Select(id => GetQuest(id)).Where(quest => quest != null).ToList();
		}

		public ObscuredStringReactiveCollection GetFinishedQuestIds()
		{
			return playerQuestData.finishedQuest;
		}

		/// <summary>
		/// True while the player's dust pays for at least one active quest.
		/// </summary>
		public bool IsDustEnough()
		{
			int dust = playerStateData.star.Value;
			return GetAllActiveQuests().Any(quest => dust >= quest.Cost);
		}

		/// <summary>
		/// An unfinished quest becomes active. For a finished quest, each quest that lists it as a
		/// prerequisite, and whose other prerequisites are finished too, becomes active instead.
		/// </summary>
		public void AddQuest(string questId)
		{
			if (!playerQuestDataMutator.IsQuestFinished(questId))
			{
				ActivateQuest(GetQuest(questId));
				return;
			}

			List<Quest> unlocked = quests.FindAll(quest =>
				quest.Prerequisite.Contains(questId) && quest.Prerequisite.All(playerQuestDataMutator.IsQuestFinished));
			foreach (Quest quest in unlocked)
			{
				ActivateQuest(quest);
			}
		}

		public void RemoveQuest(Quest quest)
		{
			RemoveQuest(quest.questId);
		}

		/// <summary>
		/// Finishes the quest: it leaves the active list, joins the finished list, becomes the
		/// previous quest, and its cost is taken from the player's dust.
		/// </summary>
		public void RemoveQuest(string questId)
		{
			playerQuestDataMutator.RemoveActiveQuest(questId);
			if (!playerQuestDataMutator.IsQuestFinished(questId))
			{
				playerQuestDataMutator.AddFinishedQuest(questId);

				Quest quest = GetQuest(questId);
				if (quest != null)
					playerStateDataMutator.AddStar(-quest.Cost);
			}
			playerQuestDataMutator.SetPreviousQuestId(questId);

			if (onQuestRemoved != null)
				onQuestRemoved(questId);
		}

		private void ActivateQuest(Quest quest)
		{
			if (quest == null || playerQuestData.activeQuest.Contains(quest.questId) || playerQuestDataMutator.IsQuestFinished(quest.questId))
				return;

			playerQuestDataMutator.AddActiveQuest(quest.questId);

			if (onQuestAdded != null)
				onQuestAdded(quest.questId, quest);
		}
	}
}
