/*
 * Runs the game's first start. Activate subscribes to cutscene stops and requests two
 * pre-cutscenes by id. When a stopped cutscene's GameObject name contains the second id, the state
 * unsubscribes and starts a coroutine on the injected AsyncProcessor. The coroutine waits for any
 * open dialogue to close, sets a match-three loadout from the level goal model and fires the play
 * signal. It then adds the first quest if no quest has finished yet and loads the match-three
 * scene through the loading screen.
 */
using System.Collections;
using Slate;
using Fentaza.Dreamscapes.Cinematics.Manager;
using Zenject;
using UnityEngine;
using Dreamscapes.Quest;

namespace Fentaza.Dreamscapes.Environment
{
    public class EnvironmentStateFirstInit : EnvironmentState
    {
        [Inject]
        private ZenjectSceneLoader sceneLoader;

        [InjectOptional]
        private LevelContentData currentLevelContentData;

        /// <summary>
        /// Optional binding, yet PlayFirstLevel reads it and its levelContentData, so it has to be
        /// bound by the time the first pre-cutscene ends.
        /// </summary>
        [InjectOptional]
        private LevelGoalModel _levelGoalModel;

        [Inject]
        private AsyncProcessor asyncProcessor;
        
        [Inject]
        private BookKeepingMatchThreeLoadData bookKeepingMatchThreeLoadData;
        
        [Inject]
        private GlobalSignal.PlayerPlayMatchThreeSignal playerPlayMatchThreeSignal;
        
        [Inject]
        private QuestSystem questSystem;

        [Inject]
        private global::Dreamscapes.UI.DialogueUIController dialogueController;

        private string ID_INITIAL_QUEST = "A00-D00-00";
        private string ID_FIRST_PRECUTSCENE = "A01-D01-01";

        public EnvironmentStateFirstInit(EnvironmentStateHandler stateHandler) : base(stateHandler)
        {
        }

        public override void Activate()
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("First Init Start");
            }
            
            // Subscribed before the cutscenes are requested, so a stop raised during these calls
            // is still handled.
            Cutscene.OnCutsceneStopped += OnCutsceneStop;
            DecorateCinematicManager.CallPreCutscene(ID_INITIAL_QUEST);
            DecorateCinematicManager.CallPreCutscene(ID_FIRST_PRECUTSCENE);
        }

        public override void Deactivate()
        {
            Cutscene.OnCutsceneStopped -= OnCutsceneStop;
        }

        private void OnCutsceneStop(Cutscene arg)
        {
            // A substring match on the GameObject name: stops of other cutscenes, including the
            // initial one, are ignored.
            if (arg.gameObject.name.Contains(ID_FIRST_PRECUTSCENE))
            {
                // Unsubscribes first, so further stop events cannot start PlayFirstLevel a second
                // time.
                Deactivate();
                // The coroutine runs on the injected AsyncProcessor because this state is not a
                // MonoBehaviour.
                asyncProcessor.StartCoroutine(PlayFirstLevel());
            }
        }

        private IEnumerator PlayFirstLevel()
        {
            // The first start's conversation (FirstDialogueStartSignal) is closed before the first level opens.
            while (dialogueController.IsDialogueOpen)
                yield return null;

            bookKeepingMatchThreeLoadData.currentLoadoutData = new LoadoutData(_levelGoalModel, false);
            playerPlayMatchThreeSignal.Fire(_levelGoalModel.levelContentData, null, string.Empty);

            // The first quest is added only when the list of finished quests is empty.
            if (questSystem.GetFinishedQuestIds().Count == 0)
            {
                questSystem.AddQuest(ID_FIRST_PRECUTSCENE);
            }
            
            CallMatchThree();
        }

        private void CallMatchThree()
        {
            SceneLoaderWrapper.LoadLoadingScreenToMatchThree(sceneLoader);
        }
    }
}
