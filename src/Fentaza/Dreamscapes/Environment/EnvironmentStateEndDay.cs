/*
 * Runs the end-of-day sequence for one quest as a chain of callbacks and one-shot event handlers.
 * It plays the quest's post-cutscene and waits for a cutscene to finish, then fades out and shows
 * the day-complete screen with rewards looked up from the area progress and the day index. It
 * waits for the user to go to the new-day screen and for that screen to hide, then fades back in.
 * It then claims the rewards, may unlock the next area, recenters the camera, sends analytics, and
 * re-adds the quest. Last, it plays the pre-cutscenes of the active quests or shows the
 * coming-soon screen. The back-button flag is switched on and off at each step.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Dreamscapes.Quest;
using Fentaza.Dreamscapes.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Vellaro.Extension;
using Fentaza.Dreamscapes.Cinematics.Manager;
using Fentaza.Dreamscapes.Cinematics;

namespace Fentaza.Dreamscapes.Environment
{
    public class EnvironmentStateEndDay : EnvironmentState
    {
        [Inject] private QuestSystem questSystem;
        [Inject] private UIEvent uiEvent;
        [Inject] private ChangeStateSignal uiChangeStateSignal;
        [Inject] private GlobalSignal.TutorialStartSignal tutorialStartSignal;
        [Inject] private GlobalSignal.TutorialFinishedSignal tutorialFinishedSignal;
        [Inject] private EnvironmentSignal.RewardDaySignal rewardDaySignal;
        [Inject] PlayerStateData playerStateData;
        [Inject] PlayerStateDataMutator playerStateDataMutator;
        [Inject] PlayerBoosterDataMutator playerBoosterDataMutator;
        [Inject] PlayerQuestData playerQuestData;
        [Inject] PlayerMovementController playerMovementController;
        [Inject] AsyncProcessor asyncProcessor;
        [Inject] DiContainer container;
        [Inject] RewardSpriteData rewardSpriteData;
        [Inject] BookKeepingRewardData bookKeepingRewardData;
        [Inject] BookKeepingUiData uiData;
        [Inject] BookKeepingAnalyticsData bookKeepingAnalyticsData;
        [Inject] RewardClaimerSystem rewardClaimerSystem;

        private readonly EndDayRewardDataContainer endDayRewardDataContainer;
        private readonly NewTransitionsController transitionsController;
        private readonly AreaLockController areaLockController;
        private readonly AreasManager areasManager;
        private readonly string questId;

        public EnvironmentStateEndDay(
            EnvironmentStateHandler stateHandler,
            EndDayRewardDataContainer endDayRewardDataContainer,
            NewTransitionsController transitionsController,
            AreaLockController areaLockController,
            AreasManager areasManager,
            string questId = "")
            : base(stateHandler)
        {
            this.endDayRewardDataContainer = endDayRewardDataContainer;
            this.transitionsController = transitionsController;
            this.areaLockController = areaLockController;
            this.areasManager = areasManager;
            this.questId = questId;
        }

        public override void Activate()
        {
            // ShowThisQuestDialogue sets the flag back to true right away, so the false value only
            // holds during this call.
            uiData.IsBackButtonEnabled = false;
            ShowThisQuestDialogue();
        }

        public override void Deactivate()
        {
            uiData.IsBackButtonEnabled = true;
        }

        void ShowThisQuestDialogue()
        {
            uiData.IsBackButtonEnabled = true;

            DecorateCinematicManager.CallPostCutscene(questId);
            // Subscribed after the post-cutscene call; the handler removes itself, so only the
            // first cutscene-finished event after this point moves the flow on.
            SlateCutsceneEvent.OnCutsceneFinishedEvent += OnDialogueFinished;
        }

        void OnDialogueFinished()
        {
            SlateCutsceneEvent.OnCutsceneFinishedEvent -= OnDialogueFinished;

            uiData.IsBackButtonEnabled = false;

            FadeOut();
        }

        void FadeOut()
        {
            // The UI is cleared to the Empty state before the transition starts; ShowDayComplete
            // runs as the transition's completion callback.
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Empty);
            transitionsController.Exit(ShowDayComplete);
        }

        void ShowDayComplete()
        {
            uiData.IsBackButtonEnabled = true;

            // The rewards come from the current area progress, truncated to int, and
            // CurrentDayIndex. ClaimRewards and SendAnalytics repeat the same lookup later.
            List<IRewardData> rewardData = endDayRewardDataContainer.GetEndDayReward((int)playerStateData.currentAreaProgress.Value, questSystem.CurrentDayIndex).Cast<IRewardData>().ToList();

            bookKeepingRewardData.SetDayCompleteRewardViewData(rewardSpriteData.ConvertRewardsToRewardViewDatas(rewardData));
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_DayComplete);

            // HINT! This state will be out of control if user not touch the press screen button!
            Action<EnumButtonBehavior, EnumState> onChangeStateSignal = null;
            // Only a GoToState to MainMenu_NewDay ends the wait; every other state change leaves
            // the listener in place.
            onChangeStateSignal = (enumButtonBehaviour, enumState) =>
            {
                if (enumButtonBehaviour == EnumButtonBehavior.GoToState && enumState == EnumState.MainMenu_NewDay)
                {
                    uiChangeStateSignal.Unlisten(onChangeStateSignal);
                    HandleNewDay();
                }
            };

            uiChangeStateSignal.Listen(onChangeStateSignal);
        }

        void HandleNewDay()
        {
            uiData.IsBackButtonEnabled = false;

            UIEventHandler.OnUiTransitionEvent onUiTransitionHideHandler = null;
            // The handler stays subscribed across several hides: the day-complete screen hiding
            // only turns the back button on, and the new-day screen hiding removes the handler and
            // fades in.
            onUiTransitionHideHandler = hiddenState =>
            {
                if (hiddenState.Name == EnumState.MainMenu_DayComplete)
                {
                    uiData.IsBackButtonEnabled = true;
                }

                if (hiddenState.Name == EnumState.MainMenu_NewDay)
                {
                    UIEventHandler.OnUiHideFinishedEvent -= onUiTransitionHideHandler;
                    FadeIn();
                }
            };

            UIEventHandler.OnUiHideFinishedEvent += onUiTransitionHideHandler;
        }

        private void FadeIn()
        {
            transitionsController.Enter(FinishState);
        }

        private void FinishState()
        {
            // SendAnalytics runs after CheckAreaUnlock, so if an area was unlocked, its reward
            // lookup uses the new area progress.
            ClaimRewards();
            CheckAreaUnlock();
            ResetCameraToPlayer();
            SendAnalytics();
            FinishQuest();
            ShowNextQuestDialogue();
        }

        void ClaimRewards()
        {
            bookKeepingAnalyticsData.boosterFrom = AnalyticsConst.BoosterFrom.COMPLETE_DAY;

            // Claim end day rewards
            List<GenericReward> endDayRewardData =
                endDayRewardDataContainer.GetEndDayReward((int)playerStateData.currentAreaProgress.Value,
                    questSystem.CurrentDayIndex);

            rewardClaimerSystem.ClaimRewardList(endDayRewardData);
        }

        void CheckAreaUnlock()
        {
            // This only runs when an area exists after the last unlocked one; with 3 areas,
            // LastUnlockedAreaIndex 1 is less than 2 and is checked, while 2 is skipped.
            if (areaLockController.LastUnlockedAreaIndex < areasManager.Areas.Count - 1)
            {
                ObscuredString lastUnlockedQuestId = playerQuestData.previousQuestId.Value;
                // The check uses the quest stored as previousQuestId in the player's quest data,
                // not this state's questId.
                bool areaRestored = questSystem.GetQuest(lastUnlockedQuestId).IsAreaRestored;
                if (areaRestored)
                {
                    // unlock next area
                    playerStateDataMutator.AddAreaProgress(1);
                    // Progress is raised first, so the area unlocked is the new value; progress 2
                    // becomes 3 and area 3 is unlocked.
                    areaLockController.UnlockArea((int)playerStateData.currentAreaProgress.Value, true, true);
                }
            }
        }

        void ResetCameraToPlayer()
        {
            Vector3 playerPosition = playerMovementController.transform.position;
            // Only x and y follow the player; the camera keeps its own z, and the orthographic
            // size is set to 5.
            Camera.main.transform.position = playerPosition.WithZ(Camera.main.transform.position.z);
            Camera.main.orthographicSize = 5f;
        }

        void SendAnalytics()
        {
            // For an id like "A1-2", splitting on '-' gives "A1", removing "A" gives "1", and the
            // parsed area is 1. An id without a number before the first '-', such as the default
            // "", makes int.Parse throw.
            int activeArea = int.Parse(questId.Split('-')[0].Replace("A", string.Empty)); // get active area from question id
            // Only area 1 fires the COMPLETE_DAY tutorial start and finish pair.
            if (activeArea == 1)
            {
                tutorialStartSignal.Fire("COMPLETE_DAY");
                tutorialFinishedSignal.Fire("COMPLETE_DAY", AnalyticsConst.TutorialResult.YES);
            }

            RewardDayData rewardDayData = new RewardDayData(
                endDayRewardDataContainer.GetEndDayReward((int)playerStateData.currentAreaProgress.Value,
                    questSystem.CurrentDayIndex));
            rewardDaySignal.Fire(rewardDayData);
        }

        void FinishQuest()
        {
            // finish quest
            questSystem.RemoveQuest(questId);
            // Removing and then re-adding the id gives the quest a fresh entry in the quest
            // system.
            questSystem.AddQuest(questId);
        }

        void ShowNextQuestDialogue()
        {
            uiData.IsBackButtonEnabled = true;

            var activeQuests = questSystem.GetAllActiveQuests();
            if (activeQuests.Count > 0)
            {
                // show new quest dialogue
                List<string> dialogueId = activeQuests.Select(x => x.DialogueId).ToList();
                // A pre-cutscene is called for each active quest's dialogue id, but only one
                // finished handler is subscribed below, whatever the count.
                for (int i = 0; i < dialogueId.Count; i++)
                {
                    DecorateCinematicManager.CallPreCutscene(dialogueId[i]);
                }
                SlateCutsceneEvent.OnCutsceneFinishedEvent += SlateCutsceneOnCutsceneFinishedEvent;
            }
            else
            {
                // With no active quests the flow goes to Default and MainMenu, then sets the
                // max-progress reason to QUEST before opening the coming-soon screen on top.
                uiData.IsBackButtonEnabled = false;
                stateHandler.ChangeState(EnvironmentStates.Default);
                uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu);
                
                uiData.progressMaxReason.Value = ProgressMaxReason.QUEST;
                uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_ComingSoon);
            }
        }

        private void SlateCutsceneOnCutsceneFinishedEvent()
        {
            uiData.IsBackButtonEnabled = false;
            stateHandler.ChangeState(EnvironmentStates.Default);
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu);
            // The handler unsubscribes on the first finish, so with several active quests only the
            // first cutscene to finish closes the flow.
            SlateCutsceneEvent.OnCutsceneFinishedEvent -= SlateCutsceneOnCutsceneFinishedEvent;
        }
    }
}
