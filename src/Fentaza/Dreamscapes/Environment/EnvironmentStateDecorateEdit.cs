/*
 * Environment state for browsing decorations that can be edited. On Activate it listens for UI
 * state changes and decorate-edit requests, and shows an edit button per finished quest through
 * DecorateEditViewModel. On Deactivate it stops listening, hides the buttons and fires the
 * cutscene-begin event with true. A decorate-edit request moves to the Decorate state for that ID.
 */
using AdvancedInspector;
using Fentaza.Dreamscapes.Cinematics.Manager;
using Fentaza.Dreamscapes.Environment.UI;
using Fentaza.Dreamscapes.UI;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace Fentaza.Dreamscapes.Environment
{
    public class EnvironmentStateDecorateEdit : EnvironmentState
    {
        [Inject]
        private ChangeStateSignal uiChangeStateSignal;

        [Inject]
        private Fentaza.Dreamscapes.UI.UIModel uiModel;

        [Inject]
        private DecorateEditViewModel decorateEditViewModel;

        [Inject]
        private global::Dreamscapes.Quest.QuestSystem questSystem;

        [Inject]
        private EnvironmentSignal.DecorateEditSignal decorateEditSignal;
        
        public EnvironmentStateDecorateEdit(EnvironmentStateHandler stateHandler) : base(stateHandler)
        {
        }

        public override void Activate()
        {
            uiChangeStateSignal.Listen(OnUiChangeState);
            decorateEditSignal.Listen(OnDecorate);

            ActivateViewModel(true);
        }

        public override void Deactivate()
        {
            uiChangeStateSignal.Unlisten(OnUiChangeState);
            decorateEditSignal.Unlisten(OnDecorate);

            ActivateViewModel(false);

            SlateCutsceneEvent.Fire_CutsceneBegin(true);
        }

        private void ActivateViewModel(bool isActivate)
        {
            if (isActivate)
            {
                // Scan runs on every activation but creates buttons only for quest IDs it has not
                // seen yet, so buttons persist between activations before Show reveals them all.
                var questsId = questSystem.GetFinishedQuestIds().ToStringArray();
                decorateEditViewModel.Scan(questsId);
                decorateEditViewModel.Show();
            }
            else
            {
                decorateEditViewModel.Hide();
            }
        }

        private void OnUiChangeState(EnumButtonBehavior enumButtonBehaviour, EnumState enumState)
        {
            // Only pop actions matter; every other button behaviour is ignored.
            if (enumButtonBehaviour != EnumButtonBehavior.PopState) 
                return;

            // Checks the UI model's previous state. A pop that left DecorateEdit or Default sends
            // the environment back to Default, and pops from any other UI state are ignored.
            if (uiModel.prevState.Name != EnumState.DecorateEdit && uiModel.prevState.Name != EnumState.Default)
                return;

            stateHandler.ChangeState(EnvironmentStates.Default);
        }
        
        private void OnDecorate(string id)
        {
            stateHandler.ChangeState(EnvironmentStates.Decorate, id);
        }

        /// <summary>
        /// Prefab references that EnvironmentSettingsInstaller reads to bind the view model, the
        /// pool manager and the edit button factory.
        /// </summary>
        [System.Serializable]
        public class DataSettings
        {
            [DontAllowSceneObject]
            [SerializeField]
            private DecorateEditViewModel decorateEditViewModelPrefab;

            [SerializeField] [DontAllowSceneObject]
            private DecorateEditButton editButtonPrefab;

            /// <summary>
            /// FormerlySerializedAs lets assets that stored this value under the name
            /// EnvironmentPoolManager still load into this field.
            /// </summary>
            [SerializeField] [DontAllowSceneObject] [FormerlySerializedAs("EnvironmentPoolManager")]
            private DynamicPoolManager environmentPoolManager;

            public DecorateEditButton EditButtonPrefab => editButtonPrefab;

            public DynamicPoolManager EnvironmentPoolManager => environmentPoolManager;

            public DecorateEditViewModel DecorateEditViewModelPrefab => decorateEditViewModelPrefab;
        }
    }
}
