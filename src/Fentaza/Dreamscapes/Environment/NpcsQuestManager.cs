/*
 * Keeps gameplay NPCs in line with the active quests. On load, on each quest added or removed, and
 * after decorating finishes, it hides all game NPCs. It then shows those named by active quests
 * that the last unlocked area places. While decorating is in progress, game NPCs stay hidden.
 * Afterwards, cinematic NPCs are hidden and the player is moved to where the cinematic Amelia
 * stood. Initialize and Dispose add and remove the same four handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AdvancedInspector;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using UnityEngine;
using Zenject;
using Dreamscapes.Quest;

namespace Fentaza.Dreamscapes.Environment
{
    public class NpcsQuestManager : IInitializable, IDisposable
    {
        private readonly AsyncProcessor asyncProcessor;
        [Inject]
        IQuestDataProvider questDatabase;
        [Inject]
        AreasManager areasManager;
        [Inject]
        QuestSystem questSystem;
        [Inject(Id = "Game")]
        NpcsController gameNpcsController;
        [Inject(Id = "Cinematics")]
        NpcsController cinematicsNpcsController;
        [Inject]
        PlayerMovementController player;
        [Inject]
        FairyMovement fairy;
        [Inject]
        EnvironmentSignal.DecorateStateBeginSignal onStateDecorateBeginSignal;
        [Inject]
        EnvironmentSignal.DecorateStateFinishSignal onStateDecorateFinishSignal;

        public NpcsQuestManager(AsyncProcessor asyncProcessor) 
        {
            this.asyncProcessor = asyncProcessor;
        }

        /// <summary>
        /// The first scan runs from a coroutine only once the quest system reports it is loaded.
        /// The event handlers are attached immediately, so they may scan earlier.
        /// </summary>
        public void Initialize()
        {
            asyncProcessor.StartCoroutine(CoInitialize());
            questSystem.onQuestAdded += OnQuestAdded;
            questSystem.onQuestRemoved += OnQuestRemoved;
            onStateDecorateBeginSignal.Listen(OnStateDecorateBegin);
            onStateDecorateFinishSignal.Listen(OnStateDecorateFinish);
        }

        public void Dispose()
        {
            questSystem.onQuestAdded -= OnQuestAdded;
            questSystem.onQuestRemoved -= OnQuestRemoved;
            onStateDecorateBeginSignal.Unlisten(OnStateDecorateBegin);
            onStateDecorateFinishSignal.Unlisten(OnStateDecorateFinish);
        }

        void OnStateDecorateBegin(string questId)
        {
            gameNpcsController.ActivateNpcs(false);

            if (Debug.isDebugBuild == true)
            {
                Debug.Log("OnStateDecorateBegin: " + questId);
            }
        }

        /// <summary>
        /// Cinematic NPCs are deactivated before the player is repositioned. RepositionGamePlayer
        /// then reads the cinematic Amelia's position through GetNpcInstance.
        /// </summary>
        void OnStateDecorateFinish(string questId)
        {
            DeactivateCinematicNpcs();
            ScanActiveQuests();
            RepositionGamePlayer();
        }

        /// <summary>
        /// Does nothing when the cinematic controller has no Amelia. Otherwise the player takes her
        /// isometric position.
        /// </summary>
        void RepositionGamePlayer()
        {
            if (cinematicsNpcsController.HasNpc(GameConstants.NpcId.Amelia) == false)
                return;

            var amelia = cinematicsNpcsController.GetNpcInstance(GameConstants.NpcId.Amelia);
            player.TeleportTo(amelia.IsoTransform.Position);
        }

        void ActivateGamePlayer(bool isActivate)
        {
            player.gameObject.SetActive(isActivate);
            fairy.gameObject.SetActive(isActivate);
        }

        /// <summary>
        /// Sets up, as active, every cinematic NPC entry listed for the quest.
        /// </summary>
        void ActivateCinematicsNpcs(string questId)
        {
            QuestModel questData = questDatabase.GetItemById(questId);

            for (int x = 0; x < questData.CinematicNpcDatas.Count; x++)
            {
                cinematicsNpcsController.SetupNpc(questData.CinematicNpcDatas[x], true);
            }
        }

        void DeactivateCinematicNpcs()
        {
            cinematicsNpcsController.ActivateNpcs(false);
        }

        /// <summary>
        /// Rebuilds from scratch each time, deactivating all game NPCs first so that NPCs of
        /// finished quests disappear. Ids are collected across all active quests without
        /// duplicates. For example, two quests that both list the same NPC produce one entry. Ids
        /// the last unlocked area has no data for are skipped.
        /// </summary>
        void ScanActiveQuests()
        {
            if (Debug.isDebugBuild == true)
            {
                Debug.Log("Scan Active Quests");
            }

            gameNpcsController.ActivateNpcs(false);

            List<NpcData> datas = new List<NpcData>();
            var quests = questSystem.GetAllActiveQuests();
            Area lastUnlockedArea = areasManager.GetLastUnlockedArea();

            for(int i=0; i < quests.Count; i++)
            {
                var questData = questDatabase.GetItemById(quests[i].questId);

                // A quest with no ActiveNpcs array contributes nothing, which avoids a null
                // dereference.
                if (questData.ActiveNpcs == null)
                    continue;

                for (int j = 0; j < questData.ActiveNpcs.Length; j++)
                {
                    // Enum.Parse is case-sensitive and throws on a name that is not an NpcId
                    // member, which aborts the whole scan.
                    GameConstants.NpcId npcId = (GameConstants.NpcId)Enum.Parse(typeof(GameConstants.NpcId), questData.ActiveNpcs[j]);

                    if (datas.Exists(d => d.Id == npcId) == true)
                        continue;

                    var npcData = lastUnlockedArea.GetNpcData(npcId);

                    if (npcData == null)
                        continue;

                    datas.Add(npcData);
                }
            }

            for(int i=0; i < datas.Count; i++)
            {
                gameNpcsController.SetupNpc(datas[i], true);
            }
        }

        void OnQuestAdded(string questId, Quest quest)
        {
            ScanActiveQuests();
        }

        void OnQuestRemoved(string questId)
        {
            ScanActiveQuests();
        }

        IEnumerator CoInitialize()
        {
            while (questSystem.IsLoaded == false)
                yield return null;

            ScanActiveQuests();
        }

        /// <summary>
        /// Inspector-edited placement for one NPC in an area: which NPC, its starting position and
        /// its facing direction.
        /// </summary>
        [Serializable]
        public class NpcData
        {
            [Inspect(0)]
            public GameConstants.NpcId Id;
            [Group("Initial Position")]
            public Vector3 InitPosition;
            [Inspect(0)]
            public Direction Direction;
        }
    }
}
