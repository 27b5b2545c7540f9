/*
 * Indexes scene decorations by the quest ids of their quest states and answers quest queries about
 * them. Initialize starts a coroutine that waits until SetDecorationObjects has supplied the list,
 * then builds a lookup from each quest id to every decoration that has a state for that quest.
 * GetSceneObjectsByQuestId reads that lookup, so it may only be called after the lookup is built.
 * Redecoration is allowed only for finished quests whose goal is Decorate, and decoration names
 * are localized with the id as a fallback.
 */
using AdvancedInspector;
using CodeStage.AntiCheat.ObscuredTypes;
using Dreamscapes;
using Dreamscapes.Quest;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class DecorationsManager : IInitializable, IDisposable
    {
        public const string LocalizationKeyDecorationNames = "DecorationNames";

        /// <summary>
        /// Pairs one quest state with the decoration that owns it; this is the element type of the
        /// lookup.
        /// </summary>
        class QuestStateToDecorationObjectGrouping
        {
            public QuestStateToDecorationObjectGrouping(QuestState state, IDecorationObject obj)
            {
                this.state = state;
                this.obj = obj;
            }
            public QuestState state { get; private set; }
            public IDecorationObject obj { get; private set; }
        }

        [Serializable]
        public class SceneSettings
        {
            [ReadOnly]
            public List<IDecorationObject> DecorationObjects;
        }

        [Serializable]
        public class DataSettings
        {
        }

        readonly AsyncProcessor asyncProcessor;
        readonly SceneSettings sceneSettings;
        readonly DataSettings dataSettings;
        readonly QuestSystem questSystem;

        [Inject] IQuestDataProvider questDatabase;
        [Inject] PlayerDataManager playerDataManager;
        [Inject] PlayerDecorationDataMutator playerDecorationDataMutator;

        /// <summary>
        /// Built once in CoInitialize; a decoration with several states for the same quest appears
        /// once per state.
        /// </summary>
        ILookup<string, QuestStateToDecorationObjectGrouping> decorationLookup;

        /// <summary>
        /// Polled every frame by CoInitialize and set only by SetDecorationObjects.
        /// </summary>
        bool decorationsIsSet;

        public DecorationsManager(AsyncProcessor asyncProcessor, SceneSettings sceneSettings, DataSettings dataSettings, QuestSystem questSystem)
        {
            this.asyncProcessor = asyncProcessor;
            this.sceneSettings = sceneSettings;
            this.dataSettings = dataSettings;
            this.questSystem = questSystem;
        }

        public void Initialize()
        {
            asyncProcessor.StartCoroutine(CoInitialize());
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// A later call replaces the list, but the lookup built after the first call is not
        /// rebuilt.
        /// </summary>
        public void SetDecorationObjects(List<IDecorationObject> decorationObjects)
        {
            sceneSettings.DecorationObjects = decorationObjects;
            decorationsIsSet = true;
        }

        /* Public Methods
        ---------------------------------------*/
        public IDecorationObject[] GetSceneObjectsByQuestId(string questId)
        {
            // An ILookup returns an empty sequence for an unknown key, so an unknown quest id
            // yields an empty array rather than an error.
            IEnumerable<QuestStateToDecorationObjectGrouping> group = decorationLookup[questId];

            // Count() walks the group once to size the array, and the copy loop then walks it a
            // second time.
            IDecorationObject[] objects = new IDecorationObject[group.Count()];
            
            int ctr = 0;
            foreach (var grouping in group) {
              objects[ctr] = grouping.obj;
              ctr++;
            }

            return objects;
        }

        public QuestModel GetQuestModelById(string questId)
        {
            return questDatabase.GetItemById(questId);
        }

        /// <summary>
        /// True only when the quest's goal is Decorate and its id is among the quest system's
        /// finished ids.
        /// </summary>
        public bool CanRedecorate(QuestState questState)
        {
            if (questDatabase.GetItemById(questState.QuestId).Goal != Quest.GoalType.Decorate)
            {
                return false;
            }

            var finishedQuestIds = questSystem.GetFinishedQuestIds().ToList();
            return finishedQuestIds.Contains(questState.QuestId);
        }

        /* Utility Methods
        --------------------*/
        public string GetLocalizedDecorationName(string decorationId)
        {
            // The prefix is LocalizationKeyDecorationNames followed by a slash. Example: id Tree01
            // looks up DecorationNames/Tree01, and a missing or empty translation returns Tree01
            // itself.
            string termKey = "DecorationNames/" + decorationId;

            // Try to translate by LocalizationKeyDecorationNames key
            var localized = LocalizationManager.GetTermTranslation(termKey);

            if (!string.IsNullOrEmpty(localized))
                return localized;

            // Otherwise, return decoration ID
            return decorationId;
        }

        /* Coroutine Methods
        ---------------------------------------*/
        IEnumerator CoInitialize()
        {
            while(!decorationsIsSet)
            {
                yield return null;
            }

            // SelectMany turns each decoration into one entry per quest state, keyed by that
            // state's QuestId.
            decorationLookup = sceneSettings
                .DecorationObjects
                .SelectMany(x => x.QuestStates, (x, y) => new QuestStateToDecorationObjectGrouping(y, x))
                .ToLookup(x => x.state.QuestId);
        }
    }
}
