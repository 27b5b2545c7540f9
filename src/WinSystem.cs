using Zenject;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;

/// <summary>
/// The goals are met: the level's coins and stars are added, the player moves on to the next
/// level, and the result is shown.
/// </summary>
public class WinSystem
{
    [Inject] private GameController _gameController;
    [Inject] private BookKeepingMatchThreeData _bookKeepingMatchThreeData;
    [Inject] private BookKeepingMatchThreeLoadData _bookKeepingMatchThreeLoadData;
    [Inject] private BookKeepingLoadData _bookKeepingLoadData;
    [Inject] private PlayerStateData _playerStateData;
    [Inject] private PlayerStateDataMutator _playerStateDataMutator;
    [Inject] private GameEconomyConfig _gameEconomyConfig;
    [Inject] private MatchThreeSignal.EndPlaySignal _endPlaySignal;
    [Inject] private UIEvent _uiEvent;

    public void OnSuccess()
    {
        _bookKeepingMatchThreeData.Win = true;
        GameplayRow gameplay = _gameEconomyConfig.gameplayRow;
        bool hard = _bookKeepingMatchThreeLoadData.currentLoadoutData.levelGoalModel.isHardLevel;
        _playerStateDataMutator.AddCoin(hard ? gameplay.baseCoinPerHardLevel : gameplay.baseCoinPerNormalLevel);
        _playerStateDataMutator.AddStar(hard ? gameplay.starPerHardLevel : gameplay.starPerNormalLevel);
        _playerStateDataMutator.SetLevel(_playerStateData.level.Value + 1);
        _bookKeepingLoadData.lastGameState = GameState.ON_WIN;
        _gameController.ChangeGameState(GameState.ON_WIN);
        _endPlaySignal.Fire(MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN);
        _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MatchThree_Result);
    }
}
