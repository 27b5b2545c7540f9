/*
 * Chooses the UI state that a play request opens. With levels remaining and a level goal model
 * injected, a player with lives gets a fresh loadout and goes to the loadout screen, while a
 * player without lives goes to the lives screen. Otherwise the coming-soon screen opens with LEVEL
 * as the reason.
 */
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using Fentaza.Dreamscapes.UI;
using Fentaza.Dreamscapes;

public class UIOpenLoadout : MonoBehaviour
{
    [Inject] PlayerStateData playerStateData;
    [Inject] BookKeepingPlayerData bookKeepingPlayerData;
    [Inject] BookKeepingMatchThreeLoadData bookKeepingMatchThreeLoadData;
    [InjectOptional] LevelGoalModel _levelGoalModel;
    [Inject] UIEvent _uiEvent;
    [Inject] BookKeepingUiData bookKeepingUiData;

    public void OpenLoadoutWindow()
    {
        if (!bookKeepingPlayerData.IsMaxLevelReached && _levelGoalModel != null)
        {
            if((int)playerStateData.life.Value > 0)
            {
                bookKeepingMatchThreeLoadData.currentLoadoutData = new LoadoutData(_levelGoalModel, false);
                // WithAction's result is stored back as the current loadout; its second argument
                // performs a global pop of the UI state.
                bookKeepingMatchThreeLoadData.currentLoadoutData = bookKeepingMatchThreeLoadData.currentLoadoutData.WithAction(null, () =>
                {
                    _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.PopState, EnumState.None); //global pop
                });
                _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Generic_Loadout);
            }
            else
            {
                _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.Lives);
            }
        }
        else
        {
            // A missing level goal model also ends here, not only the maximum level.
            bookKeepingUiData.progressMaxReason.Value = ProgressMaxReason.LEVEL;
            _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MainMenu_ComingSoon);
        }
    }
}
