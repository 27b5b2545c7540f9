/*
 * Handles the play button of the not-enough-dust window by choosing the next UI state. If a level
 * is still available and a level goal is present, it opens the loadout when lives remain, or the
 * lives screen when none do. Otherwise it marks the progress limit as LEVEL and opens the
 * coming-soon window, whose controller reads that reason.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using Zenject;
using Fentaza.Dreamscapes;
using UnityEngine.Events;


namespace Fentaza.Dreamscapes.UI
{
    public class NotEnoughDustViewController : PrefabBasedMono
    {
        [Header("Level")]
        public Button buttonPlay;

        [Inject] PlayerStateData playerStateData;
        [Inject] BookKeepingPlayerData bookKeepingPlayerData;
        [Inject] BookKeepingMatchThreeLoadData bookKeepingMatchThreeLoadData;
        /// <summary>
        /// Optional injection: when no LevelGoalModel is bound this stays null, and the play button
        /// then takes the coming-soon branch even when the max level is not reached.
        /// </summary>
        [InjectOptional] LevelGoalModel _levelGoalModel;
        [Inject] UIEvent _uiEvent;
        [Inject] LocalizationSystem localizationSystem;
        [Inject] BookKeepingUiData bookKeepingUiData;

        public override void Reset()
        {

        }

        private void OnEnable()
        {
            buttonPlay.onClick.AddListener(HandlePlayButtonClick);

        }

        private void OnDisable()
        {
            buttonPlay.onClick.RemoveListener(HandlePlayButtonClick);

        }

        private void HandlePlayButtonClick()
        {
            if(!bookKeepingPlayerData.IsMaxLevelReached && _levelGoalModel != null)
            {
                // A life.Value of zero or below sends the player to the Lives state instead of the
                // loadout.
                if (playerStateData.life.Value > 0)
                {
                    bookKeepingMatchThreeLoadData.currentLoadoutData = new LoadoutData(_levelGoalModel, false);
                    // WithAction returns a new value, which must be stored back; the attached
                    // callback pops the UI state.
                    bookKeepingMatchThreeLoadData.currentLoadoutData = bookKeepingMatchThreeLoadData.currentLoadoutData.WithAction(null, () => { _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None, new ModalStruct()); });

                    _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Generic_Loadout, new ModalStruct());
                }
                else
                {
                    _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Lives, new ModalStruct());
                }
            }
            else
            {
                bookKeepingUiData.progressMaxReason.Value = ProgressMaxReason.LEVEL;
                _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_ComingSoon, new ModalStruct());
            }
            
        }
    }
}
