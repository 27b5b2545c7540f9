using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.UI;

/// <summary>
/// The goals are met (or the win state is set before they are, as the cheat panel's Win Match does): the level's
/// coins and stars are added and the player moves on to the next level.
/// Then the moves left fly onto the board as bonus bombs (BonusBombSpawner, one every spawnBonusExplosionDelay
/// seconds, an area bomb at bonusExplosionLevelTwoPercentage, else a stripe), and once they have landed the
/// bombs on the board go off one after another, each paying bonus coins; when none is left the bonus coins are
/// added too and the result is shown.
/// </summary>
public class WinSystem : IInitializable
{
    [Inject] private GameController _gameController;
    [Inject] private GameRule _gameRule;
    [Inject] private MatchThreeBoard _grids;
    [Inject] private MatchThreeSetting _matchThreeSetting;
    [Inject] private BonusBombSpawner _bonusBombSpawner;
    [Inject] private BookKeepingMatchThreeData _bookKeepingMatchThreeData;
    [Inject] private BookKeepingMatchThreeLoadData _bookKeepingMatchThreeLoadData;
    [Inject] private BookKeepingLoadData _bookKeepingLoadData;
    [Inject] private PlayerStateData _playerStateData;
    [Inject] private PlayerStateDataMutator _playerStateDataMutator;
    [Inject] private GameEconomyConfig _gameEconomyConfig;
    [Inject] private GameStateSignal _gameStateSignal;
    [Inject] private MatchThreeSignal.TileDespawnedSignal _tileDespawnedSignal;
    [Inject] private MatchThreeSignal.BonusCoinSpawnedSignal _bonusCoinSpawnedSignal;
    [Inject] private MatchThreeSignal.EndPlaySignal _endPlaySignal;
    [Inject] private UIEvent _uiEvent;

    /// <summary>
    /// The bonus coins the bombs set off after the win have paid.
    /// </summary>
    public int bonusCoin { get; private set; }

    public void Initialize()
    {
        _gameStateSignal.Listen(state =>
        {
            if (state == GameState.ON_FINISHING) SetOffNextBonusBomb();
            else if (state == GameState.ON_WIN && !_bookKeepingMatchThreeData.Win) OnSuccess();
        });
        _tileDespawnedSignal.Listen(PayBonusCoin);
    }

    public void OnSuccess()
    {
        _bookKeepingMatchThreeData.Win = true;
        GameplayRow gameplay = _gameEconomyConfig.gameplayRow;
        bool hard = _bookKeepingMatchThreeLoadData.currentLoadoutData.levelGoalModel.isHardLevel;
        _playerStateDataMutator.AddCoin(hard ? gameplay.baseCoinPerHardLevel : gameplay.baseCoinPerNormalLevel);
        _playerStateDataMutator.AddStar(hard ? gameplay.starPerHardLevel : gameplay.starPerNormalLevel);
        _playerStateDataMutator.SetLevel(_playerStateData.level.Value + 1);
        _bookKeepingLoadData.lastGameState = GameState.ON_WIN;
        bonusCoin = 0;

        List<Tile> targets = new List<Tile>();
        _grids.ExecuteActionOnAllTile(tile =>
        {
            if (tile.IsMatchable() && !tile.IsExplosive && !tile.HasDecoration()) targets.Insert(UnityEngine.Random.Range(0, targets.Count + 1), tile);
        });
        int bombs = _gameRule is MoveLimitRule ? Mathf.Min((int)_gameRule.currentProgress, targets.Count) : 0;
        _gameController.ChangeGameState(bombs > 0 ? GameState.ON_IDLE_0 : GameState.ON_FINISHING);
        for (int i = 0; i < bombs; i++)
        {
            Tile target = targets[i];
            int index = UnityEngine.Random.value < _matchThreeSetting.bonusExplosionLevelTwoPercentage ? 1 : 0;
            Observable.Timer(TimeSpan.FromSeconds(_matchThreeSetting.spawnBonusExplosionDelay * i)).Subscribe(_ =>
            {
                _gameRule.currentProgress--;
                _bonusBombSpawner.SpawnBonusBombParticle(index, target);
            });
        }
    }

    /// <summary>
    /// Sets off a bomb left on the board, or ends the level when there is none.
    /// </summary>
    public void SetOffNextBonusBomb()
    {
        Tile bomb = null;
        _grids.ExecuteActionOnAllTile(tile =>
        {
            if (bomb == null && tile.IsExplosive && !tile.isExploded) bomb = tile;
        });
        if (bomb != null)
        {
            bomb.Despawn(null, false, true);
            return;
        }
        _playerStateDataMutator.AddCoin(bonusCoin);
        _gameController.ChangeGameState(GameState.ON_WIN);
        _endPlaySignal.Fire(MatchThreeSignal.EndPlaySignal.EndPlaySource.WIN);
        _uiEvent.TriggerChangeActiveState(EnumButtonBehavior.GoToState, EnumState.MatchThree_Result);
    }

    private void PayBonusCoin(Tile tile, TileEntityData despawner)
    {
        if (_bookKeepingMatchThreeData.Win && tile.IsExplosive)
        {
            GameplayRow gameplay = _gameEconomyConfig.gameplayRow;
            int coin = UnityEngine.Random.Range((int)gameplay.sugarRushCoinPerBombMin, gameplay.sugarRushCoinPerBombMax + 1);
            bonusCoin += coin;
            _bonusCoinSpawnedSignal.Fire(coin, tile.transform);
        }
    }
}
