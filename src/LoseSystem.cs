using Zenject;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;

/// <summary>
/// The limit is used up with goals left: the player is offered to play on when that is possible,
/// else the level is lost: it costs a life and the lose screen is shown. After a first play-on, the offer
/// is a rewarded ad instead of coins while ads are on, the last ad play-on is offerIntervalInSeconds old
/// and at least goalRequirementForPlayOnAds of the goals' items are collected.
/// </summary>
public class LoseSystem
{
    [Inject] private GameController _gameController;
    [Inject] private BookKeepingMatchThreeData _bookKeepingMatchThreeData;
    [Inject] private BookKeepingLoadData _bookKeepingLoadData;
    [Inject] private LifeSystem _lifeSystem;
    [Inject] private MatchThreeSignal.PlayOnTriggerSignal _playOnTriggerSignal;
    [Inject] private MatchThreeSignal.PlayerLoseSignal _playerLoseSignal;
    [Inject] private MatchThreeSignal.EndPlaySignal _endPlaySignal;
    [Inject] private UIEvent _uiEvent;
    [Inject] private GameEconomyConfig _gameEconomyConfig;
    [Inject] private PlayerStateData _playerStateData;

    public void Execute()
    {
        if (_bookKeepingMatchThreeData.CanPlayOn)
        {
            _bookKeepingMatchThreeData.loseCount++;
            RewardedAdsPlayOnRow ads = _gameEconomyConfig.rewardedAdsPlayOnRow;
            float target = 0, collected = 0;
            foreach (GoalProgress goal in _bookKeepingMatchThreeData.goalProgresses)
            {
                target += goal.Target;
                collected += goal.progress;
            }
            _bookKeepingMatchThreeData.isUsingPlayOnRewardedAds = ads.isPlayOnAdsEnabled && _playerStateData.playerEverPlayOn.Value
                && DateTimeUtility.GetUnixTimestampNow() - _playerStateData.lastPlayOnAds.Value >= ads.offerIntervalInSeconds
                && collected >= ads.goalRequirementForPlayOnAds * target;
            // The board waits while the offer shows; playing on sets it animating again.
            _gameController.ChangeGameState(GameState.ON_PAUSE);
            _playOnTriggerSignal.Fire();
        }
        else
        {
            Lose(MatchThreeSignal.EndPlaySignal.EndPlaySource.LOSE);
        }
    }

    /// <summary>
    /// The player left the level before its end.
    /// </summary>
    public void Quit()
    {
        Lose(MatchThreeSignal.EndPlaySignal.EndPlaySource.QUIT);
    }

    /// <summary>
    /// The player declined to play on.
    /// </summary>
    public void SurrenderPlayOn()
    {
        Lose(MatchThreeSignal.EndPlaySignal.EndPlaySource.SURRENDER_PLAY_ON);
    }

    private void Lose(MatchThreeSignal.EndPlaySignal.EndPlaySource source)
    {
        _lifeSystem.DecreaseLife(LifeSystem.PlayerLifeId, 1, false);
        _bookKeepingLoadData.lastGameState = GameState.ON_LOSE;
        _gameController.ChangeGameState(GameState.ON_LOSE);
        _playerLoseSignal.Fire();
        _endPlaySignal.Fire(source);
        if (source != MatchThreeSignal.EndPlaySignal.EndPlaySource.QUIT)
        {
            _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MatchThree_Lose);
        }
    }
}
