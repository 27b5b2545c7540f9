/*
 * Runs the dialogue step for one quest. Activate fires the begin signal, moves the camera to the
 * quest's own target if the quest asks for one, and then plays the quest's post-cutscene. If the
 * quest restores its area, the area-restored screen is shown first and the flow waits for it to
 * hide. In either case the quest is then removed and re-added in the quest system, and the handler
 * is sent to the Default state. While this state is subscribed, each quest added to the quest
 * system has its pre-cutscene called.
 */
using System;
using Dreamscapes.Quest;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes.Cinematics.Manager;

namespace Fentaza.Dreamscapes.Environment
{
    public class EnvironmentStateDialogue : EnvironmentState
    {
        [Inject] UIEvent uiEvent;
        [Inject] UIModel uiModel;
        [Inject] DecorationUtils decorationUtils;
        [Inject] QuestSystem questSystem;
        [Inject] EnvironmentSignal.DecorateStateBeginSignal onBeginSignal;
        [Inject] EnvironmentSignal.DecorateStateFinishSignal onFinishSignal;
        [Inject] ChangeStateSignal uiChangeStateSignal;
        [Inject] BookKeepingUiData uiData;

        private readonly DecorationsManager decorationsManager;
        private readonly NewCinematicsController cinematicsController;
        private readonly String questId;

        /// <summary>
        /// Looks the model up again on every read, so it reflects whatever the manager holds for
        /// questId at that moment.
        /// </summary>
        private QuestModel CurrentQuestModel
        {
            get { return decorationsManager.GetQuestModelById(questId); }
        }

        public EnvironmentStateDialogue(
            EnvironmentStateHandler stateHandler,
            DecorationsManager decorationsManager,
            NewCinematicsController cinematicsController,
            String questId = "")
            : base(stateHandler)
        {
            this.decorationsManager = decorationsManager;
            this.cinematicsController = cinematicsController;
            this.questId = questId;
        }

        public override void Activate()
        {
            // The begin signal carries questId; Deactivate fires the matching finish signal with
            // the same id.
            onBeginSignal.Fire(questId);

            // This subscription is removed in Deactivate, so OnQuestAdded only reacts while this
            // state is set up.
            questSystem.onQuestAdded += OnQuestAdded;

            QuestModel model = decorationsManager.GetQuestModelById(questId);
            // When there is no camera override, the camera is left where it is and the flow goes
            // straight on.
            if (model.IsOverrideCameraTarget)
            {
                Transform target = decorationUtils.CreateCinematicsTarget(model.CameraTargetPosition);
                // The second argument is 1, and OnActivateDone is the completion callback, so the
                // cutscene and dialogue wait until the camera has arrived.
                cinematicsController.MoveCameraTo(target, 1, OnActivateDone);
            }
            else
            {
                OnActivateDone();
            }
        }

        void OnActivateDone()
        {
            DecorateCinematicManager.CallPostCutscene(questId);
            // The quest is read here through CurrentQuestModel rather than the local model from
            // Activate, so it is looked up again after the camera move.
            if (CurrentQuestModel.IsAreaRestored)
            {
                ShowAreaRestored();
            }
            else
            {
                ShowDialogue();
            }
        }

        public override void Deactivate()
        {
            onFinishSignal.Fire(questId);
            questSystem.onQuestAdded -= OnQuestAdded;
        }

        private void ShowAreaRestored()
        {
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_AreaRestored);
            uiData.IsBackButtonEnabled = true;

            // The delegate is declared as null first so the lambda can refer to itself when it
            // unlistens.
            Action<EnumButtonBehavior, EnumState> onChangeStateSignal = null;
            onChangeStateSignal = (enumButtonBehaviour, enumState) =>
            {
                if (enumButtonBehaviour == EnumButtonBehavior.PopState)
                {
                    // The listener only lets go when a pop comes back from the area-restored
                    // screen, which is also when the back button is turned off again; other state
                    // changes leave it subscribed.
                    if (uiModel.prevState.Name == EnumState.MainMenu_AreaRestored)
                    {
                        uiChangeStateSignal.Unlisten(onChangeStateSignal);
                        uiData.IsBackButtonEnabled = false;
                    }
                }
            };

            UIEventHandler.OnUiTransitionEvent onUiTransitionHideHandler = null;
            onUiTransitionHideHandler = hiddenState =>
            {
                // Other screens hiding are ignored; only the area-restored screen hiding removes
                // this one-shot handler and continues to ShowDialogue.
                if (hiddenState.Name == EnumState.MainMenu_AreaRestored)
                {
                    UIEventHandler.OnUiHideFinishedEvent -= onUiTransitionHideHandler;
                    ShowDialogue();
                }
            };

            UIEventHandler.OnUiHideFinishedEvent += onUiTransitionHideHandler;

            uiChangeStateSignal.Listen(onChangeStateSignal);
        }

        private void ShowDialogue()
        {
            // The quest is re-added before the state change, while this state is still the current
            // one.
            FinishQuest();
            FinishState();
        }

        void FinishQuest()
        {
            // Remove comes before Add, so the same id ends up added fresh rather than added twice.
            questSystem.RemoveQuest(questId);
            questSystem.AddQuest(questId);
        }

        void FinishState()
        {
            stateHandler.ChangeState(EnvironmentStates.Default);
        }


        void OnQuestAdded(string id, Quest quest)
        {
            DecorateCinematicManager.CallPreCutscene(id);
        }
    }
}
