/*
 * A state of the environment state machine that lets the player choose a decoration for one quest.
 * Activate collects the quest's decoration objects, subscribes to the preview window and quest
 * events, and moves the camera to a target. The camera callback then shows the decorate window
 * with the saved choice. Selecting a preview item applies it live to every object. Finishing a
 * selection either reverts the change, pays for it, sends the player to the shop, or accepts an
 * item the player already owns. An accepted choice is saved and a cinematic plays. The
 * quest-triggered path then finishes the quest, sometimes after an area-restored screen, while the
 * other path returns to the previous state. decorationObjects and previousIndex are set in
 * Activate and read by every handler, so Activate must run first. Deactivate removes the
 * subscriptions.
 */
using System;
using System.Collections;
using Dreamscapes;
using Dreamscapes.Dialogue;
using Dreamscapes.Quest;
using Fentaza.Dreamscapes.Cinematics.Manager;
using Fentaza.Dreamscapes.Environment.Cinematic;
using Fentaza.Dreamscapes.UI;
using Fentaza.Dreamscapes.UI.DataBinding;
using UniRx;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class EnvironmentStateDecorate : EnvironmentState
    {
        private readonly SceneSettings sceneSettings;
        private readonly DecorationsManager decorationsManager;
        private readonly NewCinematicsController cinematicsController;
        private readonly ParticlesController particlesController;
        private readonly AsyncProcessor asyncProcessor;
        /// <summary>
        /// questId and isTriggeredByQuest default to "" and false. isTriggeredByQuest decides
        /// whether a confirmed choice finishes the quest or only returns to the previous state.
        /// </summary>
        private readonly string questId;
        private readonly bool isTriggeredByQuest;

        /// <summary>
        /// Stays -1 until Activate reads the first object's index. The cancel path restores this
        /// value.
        /// </summary>
        private int previousIndex = -1;
        private float particleDelay = 2f;

        private IDecorationObject[] decorationObjects;

        [Inject]
        EnvironmentCinematicController environmentCinematic;
        [Inject]
        DiContainer _container;
        [Inject]
        DecorationUtils decorationUtils;
        [Inject]
        UIEvent uiEvent;
        [Inject]
        UIModel uiModel;
        [Inject]
        QuestSystem questSystem;
        [Inject]
        DialogueSystem dialogueSystem;
        [Inject]
        EnvironmentSignal.ChangeDecorationSignal changeDecorationSignal;
        [Inject]
        ChangeStateSignal uiChangeStateSignal;
        [Inject]
        GlobalSignal.IAPWindowOpenedSignal iapWindowOpenedSignal;
        [Inject]
        EnvironmentTutorialSignals.SignalTriggerTutorialStep signalTriggerTutorialStep;
        [Inject]
        EnvironmentSignal.DecorateStateBeginSignal onBeginSignal;
        [Inject]
        EnvironmentSignal.DecorateStateFinishSignal onFinishSignal;
        [Inject]
        BookKeepingDecorationData decorationData;
        [Inject]
        BookKeepingQuestData questData;
        [Inject]
        BookKeepingUiData uiData;
        [Inject]
        PlayerDataManager playerDataManager;
        [Inject]
        PlayerStateData playerStateData;
        [Inject]
        PlayerStateDataMutator playerStateDataMutator;
        [Inject]
        PlayerDecorationDataMutator playerDecorationDataMutator;

        /// <summary>
        /// Resolved from the container on every access rather than cached. The += calls in Activate
        /// and the -= calls in Deactivate therefore only match if the container returns the same
        /// window each time.
        /// </summary>
        private DecorateWindowController decorateWindowController =>
            _container.Resolve<DecorateWindowController>();
        
        /// <summary>
        /// Created through EnvironmentStateFactory.Create. Its extra arguments fill the parameters
        /// the container cannot supply, such as questId and isTriggeredByQuest. The [Inject] fields
        /// are filled after construction.
        /// </summary>
        public EnvironmentStateDecorate(EnvironmentStateHandler stateHandler, SceneSettings sceneSettings, DecorationsManager decorationsManager, NewCinematicsController cinematicsController, ParticlesController particlesController, AsyncProcessor asyncProcessor, string questId = "", bool isTriggeredByQuest = false) : base(stateHandler)
        {
            this.sceneSettings = sceneSettings;
            this.decorationsManager = decorationsManager;
            this.cinematicsController = cinematicsController;
            this.particlesController = particlesController;
            this.asyncProcessor = asyncProcessor;
            this.questId = questId;
            this.isTriggeredByQuest = isTriggeredByQuest;
        }
        
        public override void Activate()
        {
            Debug.Log("Environment state decorate activate");
            SlateCutsceneEvent.Fire_CutsceneBegin(false);
            // The back button stays disabled while decorating. It is re-enabled in Deactivate, in
            // FinishQuest and while the area-restored screen is shown.
            uiData.IsBackButtonEnabled = false;
            signalTriggerTutorialStep.Fire("ENVIRONMENT_REDECORATE_1A");

            decorationObjects = decorationsManager.GetSceneObjectsByQuestId(questId);
            decorationUtils.SetDecorationObjectsActiveQuest(decorationObjects, questId);

            // Only the first object's index is stored. This works because the selection handler
            // always sets the same index on every object.
            if (decorationObjects.Length > 0)
            {
                previousIndex = decorationObjects[0].SelectedIndex;
            }

            var currentQuestModel = decorationsManager.GetQuestModelById(questId);
            // The player's saved index for this quest, later passed to SetPreview so the window
            // opens on the current choice.
            int selectedIndex = playerDecorationDataMutator.GetDecorationIndex(currentQuestModel.QuestId);

            decorateWindowController.OnPreviewItemSelected += OnPreviewItemSelectedHandler;
            decorateWindowController.OnPreviewItemFinishSelection += OnPreviewItemFinishSelectionHandler;

            questSystem.onQuestAdded += OnQuestAdded;

            Transform cinematicsTarget = null;
            // The quest model can fix the camera position itself. Otherwise the target is built
            // from the decoration objects.
            if (currentQuestModel.IsOverrideCameraTarget)
            {
                cinematicsTarget = decorationUtils.CreateCinematicsTarget(currentQuestModel.CameraTargetPosition);
            }
            else
            {
                cinematicsTarget = decorationUtils.CreateCinematicsTarget(decorationObjects);
            }

            onBeginSignal.Fire(questId);

            // The window is hidden and non-interactive while the camera moves, and the
            // MoveCameraTo callback makes it visible again.
            ActivateUi(false);
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Decorate, default(ModalStruct));
            cinematicsController.MoveCameraTo(cinematicsTarget, 1f, () =>
            {
                ShowDecorateUi(true);
                ActivateDecorationFx(true);
                decorateWindowController.SetPreview(currentQuestModel, isTriggeredByQuest, selectedIndex);
                ActivateUi(true);
            });
        }

        /// <summary>
        /// Fires the finish signal and re-enables the back button. It also turns effects off and
        /// removes every subscription added in Activate.
        /// </summary>
        public override void Deactivate()
        {
            uiData.IsBackButtonEnabled = true;
            onFinishSignal.Fire(questId);
            questSystem.onQuestAdded -= OnQuestAdded;
            ActivateDecorationFx(false);

            decorateWindowController.OnPreviewItemSelected -= OnPreviewItemSelectedHandler;
            decorateWindowController.OnPreviewItemFinishSelection -= OnPreviewItemFinishSelectionHandler;
        }

        private void ActivateDecorationFx(bool isActive)
        {
            for (int i = 0; i < decorationObjects.Length; i++)
            {
                decorationObjects[i].ActivateFx(isActive);
            }
        }

        private void ActivateUi(bool val)
        {
            // The CanvasGroup is looked up on the window or its parents. Alpha and interactable
            // change together, so a hidden window also ignores input.
            CanvasGroup cg = decorateWindowController.GetComponentInParent<CanvasGroup>();
            cg.alpha = val ? 1 : 0;
            cg.interactable = val;
        }

        /// <summary>
        /// The previewed index is applied to every decoration object at once, which keeps them in
        /// sync.
        /// </summary>
        private void OnPreviewItemSelectedHandler(DecoratePreviewItemContext itemcontext)
        {
            for (int i = 0; i < decorationObjects.Length; i++)
            {
                decorationObjects[i].SetSelectedIndex(itemcontext.Index);
            }
        }

        /// <summary>
        /// Four outcomes. A cancelled selection is reverted and then goes to the next state. A
        /// confirmed item the player does not own is paid for with coins. If coins are short, the
        /// shop opens and the method returns. A confirmed item the player already owns is accepted
        /// without a charge.
        /// </summary>
        private void OnPreviewItemFinishSelectionHandler(bool isConfirmed, DecoratePreviewItemContext selectedItemContext)
        {
            bool new_isConfirmed = false;

            if (!isConfirmed)
            {
                RevertSceneObjectsChanges();
            }
            else if (!selectedItemContext.IsPurchased)
            {
                if (playerStateDataMutator.IsCoinEnough(selectedItemContext.Price))
                {
                    new_isConfirmed = true;
                    playerStateDataMutator.UseCoin(selectedItemContext.Price, AnalyticsConst.CoinUsageGoal.CHANGE_DECORATION);
                }
                else
                {
                    // Example: a price of 50 with 30 coins reaches this branch. No UI is popped
                    // and the state does not change, so the player can come back and choose again.
                    iapWindowOpenedSignal.Fire(AnalyticsConst.IAPSource.CHANGE_DECORATION);
                    uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.IAP_Shop, default(ModalStruct));
                    return;
                }
            }
            else
            {
                new_isConfirmed = true;
            }

            // The decorate UI is popped on both the confirmed and the reverted path.
            ShowDecorateUi(false);

            if (new_isConfirmed)
            {
                // Purchase and save both run even for an item the player already owns.
                playerDecorationDataMutator.PurchaseDecoration(selectedItemContext.Id, selectedItemContext.Index);
                playerDecorationDataMutator.SaveDecorationIndex(selectedItemContext.Id, selectedItemContext.Index);

                if (isTriggeredByQuest)
                {
                    // The quest path records the chosen index on the finished quest before its
                    // cinematic runs.
                    questData.finishedQuest.Decoration = selectedItemContext.Index;
                    asyncProcessor.StartCoroutine(CoDecorate());
                }
                else
                {
                    asyncProcessor.StartCoroutine(GotoNextStateAfterPlayingDecorateParticle());
                }

                // This runs right after the coroutine starts, not after the cinematic ends.
                FireDecorationData(selectedItemContext);
            }
            else
            {
                GotoNextState();
            }
        }
        
        IEnumerator GotoNextStateAfterPlayingDecorateParticle()
        {
            yield return PlayEnvironmentCinematic_Coroutine();
            uiEvent.TriggerSetMainCanvasVsibility(true);
            GotoNextState();
        }
        
        /// <summary>
        /// Returns to edit mode if the player came from it, otherwise to Default.
        /// </summary>
        void GotoNextState()
        {
            if (stateHandler.PrevStateEnum == EnvironmentStates.DecorateEditMode)
            {
                stateHandler.ChangeState(EnvironmentStates.DecorateEditMode);
            }
            else
            {
                stateHandler.ChangeState(EnvironmentStates.Default);
            }
        }

        /// <summary>
        /// Hides the main canvas, then caches and plays the cinematic. SelectMany starts playback
        /// once caching emits, and the result selector keeps the play value. ToYieldInstruction
        /// lets the coroutine wait for completion. Each caller shows the main canvas again
        /// afterwards.
        /// </summary>
        IEnumerator PlayEnvironmentCinematic_Coroutine()
        {
            uiEvent.TriggerSetMainCanvasVsibility(false);

            var cinematic = environmentCinematic
                .CacheCinematic(questId, decorationObjects)
                .SelectMany(cache => environmentCinematic.PlayCachedCinematic(), (cache, play) => play);
            yield return cinematic.ToYieldInstruction();

            SlateCutsceneEvent.Fire_CutsceneBegin(true);
        }
        
        /// <summary>
        /// The quest path runs after the cinematic. It shows the area-restored screen when the
        /// quest model asks for it, and otherwise runs the post-cutscene and finishes the quest at
        /// once.
        /// </summary>
        IEnumerator CoDecorate()
        {
            yield return PlayEnvironmentCinematic_Coroutine();

            ActivateDecorationFx(false);
            uiEvent.TriggerSetMainCanvasVsibility(true);

            var questModel = decorationsManager.GetQuestModelById(questId);
            if (questModel.IsAreaRestored)
            {
                ShowAreaRestored();
            }
            else
            {
                DecorateCinematicManager.CallPostCutscene(questId);
                FinishQuest();
            }

        }

        /// <summary>
        /// Shows the area-restored screen and registers two handlers that remove themselves. The
        /// first disables the back button again when that screen is popped. The second waits for
        /// the screen's hide to finish, then runs the post-cutscene and FinishQuest.
        /// </summary>
        void ShowAreaRestored()
        {
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_AreaRestored, default(ModalStruct));
            uiData.IsBackButtonEnabled = true;

            // Declared null first so the lambda can refer to itself when it unsubscribes.
            Action<EnumButtonBehavior, EnumState> onChangeStateSignal = null;
            onChangeStateSignal = (EnumButtonBehavior enumButtonBehaviour, EnumState enumState) =>
            {
                if (enumButtonBehaviour == EnumButtonBehavior.PopState)
                {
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
                if (hiddenState.Name == EnumState.MainMenu_AreaRestored)
                {
                    UIEventHandler.OnUiHideFinishedEvent -= onUiTransitionHideHandler;
                    DecorateCinematicManager.CallPostCutscene(questId);
                    FinishQuest();
                }
            };
            UIEventHandler.OnUiHideFinishedEvent += onUiTransitionHideHandler;

            uiChangeStateSignal.Listen(onChangeStateSignal);
        }

        /// <summary>
        /// Unlike GotoNextState, this always returns to Default, even when the state was entered
        /// from edit mode.
        /// </summary>
        void FinishQuest()
        {
            uiData.IsBackButtonEnabled = true;
            // The quest is removed and then added again under the same id.
            questSystem.RemoveQuest(questId);
            questSystem.AddQuest(questId);
            stateHandler.ChangeState(EnvironmentStates.Default);
        }

        void FireDecorationData(DecoratePreviewItemContext itemContext)
        {
            QuestModel model = decorationsManager.GetQuestModelById(questId);
            decorationData.changeDecorationData = new ChangeDecorationData();
            decorationData.changeDecorationData.environmentId = itemContext.ItemName;
            decorationData.changeDecorationData.questId = itemContext.Id;
            decorationData.changeDecorationData.goal = model.Goal;
            // Analytics counts from 1, so index 0 is reported as 1.
            decorationData.changeDecorationData.pickedDecorationIndex = itemContext.Index + 1;
            decorationData.changeDecorationData.coinUsed = itemContext.Price;
            changeDecorationSignal.Fire();
        }

        void ShowDecorateUi(bool isShow)
        {
            if (isShow)
            {
                uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Decorate, default(ModalStruct));
            }
            else
            {
                // Hiding pops whatever UI state is on top rather than going to a named state.
                uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None, default(ModalStruct));
            }
        }

        /// <summary>
        /// Restores the index read in Activate to every object.
        /// </summary>
        private void RevertSceneObjectsChanges()
        {
            for (int i = 0; i < decorationObjects.Length; i++)
            {
                decorationObjects[i].SetSelectedIndex(previousIndex);
            }
        }

        /// <summary>
        /// The questId parameter hides the field, so the pre-cutscene runs for the quest that was
        /// just added, not for this state's quest.
        /// </summary>
        void OnQuestAdded(string questId, Quest quest)
        {
            DecorateCinematicManager.CallPreCutscene(questId);
        }

        /// <summary>
        /// Exposes the inspector-assigned window as read-only. The installer binds this object into
        /// the constructor.
        /// </summary>
        [Serializable]
        public class SceneSettings
        {
            [SerializeField] private UIWindowBehaviour uiWindow;

            public UIWindowBehaviour UiWindow => uiWindow;
        }


    }
}
