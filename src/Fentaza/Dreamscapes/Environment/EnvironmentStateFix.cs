/*
 * Plays the fix sequence for one quest's decorations. Activate hides the main canvas, collects the
 * quest's scene decoration objects and starts an Rx pipeline. The pipeline moves the camera,
 * caches the quest cinematic, waits half a second and plays the cinematic, during which cinematic
 * events set decorations by id. It then applies decorationIndex to every object, saves it and
 * fires decoration-change data. Afterwards it either shows the area-restored screen or plays the
 * post-cutscene, and in both cases finishes the quest and returns to Default and the main menu.
 * decorationObjects is the state shared by every step.
 */
using System;
using System.Linq;
using System.Collections;
using UnityEngine;
using Dreamscapes.Quest;
using Fentaza.Dreamscapes.UI;
using Zenject;
using UniRx;
using DG.Tweening;
using Fentaza.Dreamscapes.Cinematics.Manager;
using Fentaza.Dreamscapes.Cinematics;

namespace Fentaza.Dreamscapes.Environment
{
    public class EnvironmentStateFix : EnvironmentState
    {
        [Inject] private EnvironmentCinematicController cinematicController;

        [Inject]    private UIEvent uiEvent;
        [Inject]    private UIModel uiModel;
        [Inject]    private IQuestDataProvider questDatabase;
        [Inject]    private DecorationUtils decorationUtils;
        [Inject]    private BookKeepingQuestData questData;
        [Inject]    private QuestSystem questSystem;
        [Inject]    private BookKeepingDecorationData decorationData;
        [Inject]    private BookKeepingUiData uiData;
        [Inject]    private EnvironmentSignal.ChangeDecorationSignal changeDecorationSignal;
        [Inject]    private EnvironmentSignal.DecorateStateBeginSignal onBeginSignal;
        [Inject]    private EnvironmentSignal.DecorateStateFinishSignal onFinishSignal;
        [Inject]    private ChangeStateSignal uiChangeStateSignal;
        [Inject]    private PlayerDataManager playerDataManager;
        [Inject]    private PlayerDecorationDataMutator playerDecorationDataMutator;

        float particleDelay = 2;
        private readonly DecorationsManager decorationsManager;
        private readonly NewCinematicsController cinematicsController;
        private readonly ParticlesController particlesController;
        private readonly AsyncProcessor asyncProcessor;
        private readonly string questId;

        private QuestModel CurrentQuestModel
        { 
            get { return decorationsManager.GetQuestModelById(questId); }
        }
        private IDecorationObject[] decorationObjects;
        /// <summary>
        /// Nothing in this class assigns decorationIndex, so the index applied, saved and recorded
        /// is the int default, 0.
        /// </summary>
        private int decorationIndex;

        public EnvironmentStateFix(EnvironmentStateHandler stateHandler,
            DecorationsManager decorationsManager,
            NewCinematicsController cinematicsController,
            ParticlesController particlesController,
            AsyncProcessor asyncProcessor,
            string questId = "")
            : base(stateHandler)
        {
            this.decorationsManager = decorationsManager;
            this.cinematicsController = cinematicsController;
            this.particlesController = particlesController;
            this.asyncProcessor = asyncProcessor;
            this.questId = questId;
        }

        public override void Activate()
        {
            // This call passes false; OnCoFixDone makes the matching call with true once the
            // sequence is done.
            SlateCutsceneEvent.Fire_CutsceneBegin(false);

            uiEvent.TriggerSetMainCanvasVsibility(false);
            uiData.IsBackButtonEnabled = false;
            onBeginSignal.Fire(questId);
            // The array is fetched once here; ChangeDecoration, Fix and FireChangeDecorationData
            // all read it later.
            decorationObjects = decorationsManager.GetSceneObjectsByQuestId(questId);
            decorationUtils.SetDecorationObjectsActiveQuest(decorationObjects, questId);
            ActivateCinematics();

            questSystem.onQuestAdded += OnQuestAdded;
        }

        public override void Deactivate()
        {
            uiData.IsBackButtonEnabled = true;
            onFinishSignal.Fire(questId);

            questSystem.onQuestAdded -= OnQuestAdded;
        }

        private void ActivateCinematics()
        {
            Transform target = null;
            // The camera goes to the quest's override position when one is set, or else to a
            // target built from the decoration objects.
            if (CurrentQuestModel.IsOverrideCameraTarget)
            {
                target = decorationUtils.CreateCinematicsTarget(CurrentQuestModel.CameraTargetPosition);
            }
            else
            {
                target = decorationUtils.CreateCinematicsTarget(decorationObjects);
            }

            // Each SelectMany starts the next step only after the previous one emits.
            // PlayCinematic and FinalizeCutscene are called while the chain is built, but their
            // Observable.Create bodies run only when the chain reaches them.
            var pipeline =
                MoveCamera(target)
                    .SelectMany(cinematicController.CacheCinematic(questId, decorationObjects))
                    .SelectMany(Observable.FromCoroutine(CoFix))
                    .SelectMany(PlayCinematic(questId))
                    .SelectMany(FinalizeCutscene());
            // Subscribing with no handlers just starts the chain. Every Create step returns
            // Disposable.Empty, so nothing here can cancel it.
            pipeline.Subscribe();
        }

        private IEnumerator CoFix()
        {
            // The only effect is a half-second pause between caching and playing the cinematic.
            yield return new WaitForSeconds(0.5f);
        }

        private IObservable<Unit> FinalizeCutscene()
        {
            return Observable.Create<Unit>(observer =>
            {
                // The index is applied and saved before the change data is recorded and before the
                // UI flow continues.
                Fix();
                FireChangeDecorationData();
                OnCoFixDone();
                observer.OnNext(Unit.Default);
                observer.OnCompleted();

                return Disposable.Empty;
            });
        }

        private IObservable<Unit> MoveCamera(Transform target)
        {
            return Observable.Create<Unit>(observer =>
            {
                // The camera move takes 1 as its second argument, and the observable completes
                // from the arrival callback.
                cinematicsController.MoveCameraTo(target, 1, () =>
                {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                });

                return Disposable.Empty;
            });
        }

        private IObservable<Unit> PlayCinematic(string questID)
        {
            return Observable.Create<Unit>(observer =>
            {
                // The decoration-change handler is attached only while the cached cinematic plays;
                // it is removed when PlayCachedCinematic first emits.
                CinematicDecorationChange.ChangeDecorationE += ChangeDecoration;
                cinematicController.PlayCachedCinematic().Subscribe(obj =>
                {
                    CinematicDecorationChange.ChangeDecorationE -= ChangeDecoration;
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                });
                return Disposable.Empty;
            });
        }

        private void ChangeDecoration(string Id)
        {
            for (int i = 0; i < decorationObjects.Length; i++)
            {
                // Every object whose ID matches is updated, so duplicate IDs all change together;
                // an unknown id changes nothing.
                if (decorationObjects[i].ID == Id)
                {
                    decorationObjects[i].SetSelectedIndex(decorationIndex);
                }
            }
        }
        private void OnCoFixDone()
        {
            SlateCutsceneEvent.Fire_CutsceneBegin(true);
            // Both branches end in ShowCurrentQuestDialogue; the restored branch waits until the
            // area-restored screen has hidden.
            if (CurrentQuestModel.IsAreaRestored)
            {
                ShowAreaRestored();
            }
            else
            {
                uiEvent.TriggerSetMainCanvasVsibility(true);
                DecorateCinematicManager.CallPostCutscene(questId);
                ShowCurrentQuestDialogue();
            }
        }

        private void ShowAreaRestored()
        {
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_AreaRestored);
            uiEvent.TriggerSetMainCanvasVsibility(true);
            uiData.IsBackButtonEnabled = true;

            // The delegate is declared null first so the lambda can unlisten itself; it only does
            // so on a pop back from the area-restored screen.
            Action<EnumButtonBehavior, EnumState> onChangeStateSignal = null;
            onChangeStateSignal = (enumButtonBehaviour, enumState) =>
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
            onUiTransitionHideHandler = (hiddenState) =>
            {
                // Once the area-restored screen hides, the handler removes itself and then runs
                // the same post-cutscene and finish steps as the non-restored branch.
                if (hiddenState.Name == EnumState.MainMenu_AreaRestored)
                {
                    UIEventHandler.OnUiHideFinishedEvent -= onUiTransitionHideHandler;
                    DecorateCinematicManager.CallPostCutscene(questId);
                    ShowCurrentQuestDialogue();
                }
            };

            UIEventHandler.OnUiHideFinishedEvent += onUiTransitionHideHandler;

            uiChangeStateSignal.Listen(onChangeStateSignal);
        }

        private void Fix()
        {
            for (int i = 0; i < decorationObjects.Length; i++)
            {
                IDecorationObject obj = decorationObjects[i];
                obj.SetSelectedIndex(decorationIndex);
            }
            // The index is saved under questId after every object has been set.
            playerDecorationDataMutator.SaveDecorationIndex(questId, decorationIndex);
        }

        private void PlayParticles()
        {
            particlesController.PlayPresetParticles(decorationObjects);
            particlesController.PlaySceneParticles(questId);
        }

        private void FireChangeDecorationData()
        {
            string questTypeFileName = "Undefined";
            // With no decoration objects the environment id stays "Undefined". Otherwise it is the
            // first file name in the main group of the first object's active quest.
            if (decorationObjects.Length > 0)
            {
                questTypeFileName = questDatabase.GetItemById(decorationObjects[0].ActiveQuestState.QuestId).GetMainGroup().Value[0].FileName;
            }

            decorationData.changeDecorationData = new ChangeDecorationData();
            decorationData.changeDecorationData.environmentId = questTypeFileName;
            decorationData.changeDecorationData.questId = questId;
            decorationData.changeDecorationData.goal = CurrentQuestModel.Goal;
            // The picked index and the coin count are always recorded as 0 here, whatever
            // decorationIndex holds.
            decorationData.changeDecorationData.pickedDecorationIndex = 0;
            decorationData.changeDecorationData.coinUsed = 0;
            
            changeDecorationSignal.Fire();
        }

        private void FinishQuest()
        {
            // The decoration is recorded on finishedQuest before the quest is removed, here by its
            // Quest object rather than by id.
            questData.finishedQuest.Decoration = decorationIndex;
            questSystem.RemoveQuest(questSystem.GetQuest(questId));
            questSystem.AddQuest(questId);
            // FinishState asks for Default again right after this, so one ShowCurrentQuestDialogue
            // call makes two Default state changes.
            stateHandler.ChangeState(EnvironmentStates.Default);
        }

        private void ShowCurrentQuestDialogue()
        {
            // This true value holds only until FinishState sets it back to false.
            uiData.IsBackButtonEnabled = true;
            FinishQuest();
            FinishState();
        }

        void OnQuestAdded(string _questId, Quest quest)
        {
            DecorateCinematicManager.CallPreCutscene(_questId);
        }

        private void FinishState()
        {
            uiData.IsBackButtonEnabled = false;
            uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu);
            stateHandler.ChangeState(EnvironmentStates.Default);
        }
    }
}
