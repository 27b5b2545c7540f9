/*
 * CheckGoal is the entry point after each move. The bookkeeping flag endTurnTriggered makes the
 * end-of-turn work run once per turn: the first call after the game has started sets the flag, and
 * only the hand-back to ON_PLAYER_CHOOSE clears it. While board elements are queued, the state is
 * ON_IDLE_0, and Tick, which runs every frame, hands the elements out until it switches to
 * ON_ANIMATION. chocolateCleared is set from the tile-despawned signal and is used and reset by
 * StartEndTurn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// Decides what follows each resolved move: first the end of the turn (a chocolate spreads unless one was
/// cleared, then the board elements act one after another in their order and the board resolves again),
/// then win, loss, next turn, first-turn start or reshuffle; once won, the win system finishes the board.
/// </summary>
public class GameMechanicController : IInitializable, ITickable
{
    #region InjectVar
    [Inject] private GameRule _gameRule;
    [Inject] private GameController _gameController;
    [Inject] private DiContainer _container;
    [Inject] private SolutionTracker _solutionTracker;
    [Inject] private Fentaza.Dreamscapes.LevelData _levelData;
    [Inject] private GameStateSignal _gameStateAfterSignal;
    [Inject] private Fentaza.Dreamscapes.BookKeepingMatchThreeData bookKeepingMatchThreeData;
    [Inject] private MatchThreeGoalController matchThreeGoalController;
    [Inject] private GameConfigGetter gameConfigGetter;
    [Inject] private MatchThreeSpecialSetting _specialSetting;
    [Inject] private MatchThreeBoard _grids;
    [Inject] private BoardPool _boardPool;
    [Inject] private MatchThreeSignal.TileDespawnedSignal _tileDespawnedSignal;

    private bool chocolateCleared;
    /// <summary>
    /// This is non-null only while an end of turn is in progress; Tick returns at once while it is
    /// null.
    /// </summary>
    private Queue<ISpecialEndTurn> endTurnSpecials;
    /// <summary>
    /// The element that is acting now; Tick waits until its finishSpecial is true.
    /// </summary>
    private ISpecialEndTurn currentSpecial;

    //signal
    [Inject] private EndTurnSignal _endTurnSignal;

    //system
    [Inject] private ReshuffleSystem _reshuffleSystem;
    [Inject] private GameplayTutorialManager _gameplayTutorialManager;
    [Inject] private WinSystem _winSystem;
    [Inject] private LoseSystem _loseSystem;
    #endregion
    public void Initialize()
    {
        _gameStateAfterSignal.Listen(OnGameStateChanged);
        // Any ChocolateTile despawned during the turn sets the flag, and later despawns cannot
        // unset it.
        _tileDespawnedSignal.Listen((tile, despawner) => chocolateCleared |= tile is ChocolateTile);
    }

    #region Tick Method
    /// <summary>
    /// Starts the next board element of the end of the turn once the one before has finished; after the last,
    /// the board resolves again.
    /// </summary>
    public void Tick()
    {
        if (endTurnSpecials == null || (currentSpecial != null && !currentSpecial.finishSpecial))
        {
            return;
        }
        if (endTurnSpecials.Count == 0)
        {
            // Clearing both fields makes later ticks return early until StartEndTurn builds a new
            // queue.
            endTurnSpecials = null;
            currentSpecial = null;
            _gameController.ChangeGameState(GameState.ON_ANIMATION);
            return;
        }
        currentSpecial = endTurnSpecials.Dequeue();
        currentSpecial.OnSpecialEndTurn();
    }
    #endregion

    /// <summary>
    /// Spreads the chocolate and starts the board elements; false when no element acts.
    /// </summary>
    private bool StartEndTurn()
    {
        // Chocolate spreads every turn unless the level setting requires it not to and a chocolate
        // was cleared this turn.
        if (!_specialSetting.requireChocoNotDestroyed || !chocolateCleared)
        {
            List<ChocolateTile> chocolates = new List<ChocolateTile>();
            _grids.ExecuteActionOnAllTile(tile =>
            {
                ChocolateTile chocolate = tile as ChocolateTile;
                // A chocolate is eligible only if it can spread and has at least one candidate
                // neighbour.
                if (chocolate != null && chocolate.IsValidToSpreadChocolate() && chocolate.GetChocolateCandidates().Count > 0) chocolates.Add(chocolate);
            });
            // Up to maxChocolateReplicate different chocolates spread, each picked at random and
            // then removed so it cannot spread twice. For example, with a limit of 2 and five
            // eligible chocolates, two random ones each turn one neighbour into chocolate.
            for (int i = 0; i < _specialSetting.maxChocolateReplicate && chocolates.Count > 0; i++)
            {
                ChocolateTile chocolate = chocolates[Random.Range(0, chocolates.Count)];
                chocolates.Remove(chocolate);
                chocolate.ChangeRandomNeighbourToChocolate();
            }
        }
        // Reset at every end of turn, so the count of cleared chocolate starts afresh for the next
        // turn.
        chocolateCleared = false;
        // Elements run in ascending endTurnOrder; OrderBy is stable, so elements with the same
        // order keep their pool order.
        endTurnSpecials = new Queue<ISpecialEndTurn>(_boardPool.specialTiles.OfType<ISpecialEndTurn>().OrderBy(special => special.endTurnOrder));
        if (endTurnSpecials.Count == 0)
        {
            endTurnSpecials = null;
            return false;
        }
        // ON_IDLE_0 holds the game while Tick runs the queued elements.
        _gameController.ChangeGameState(GameState.ON_IDLE_0);
        return true;
    }
    #region PrivateMethod

    private void OnGameStateChanged(GameState newGameState)
    {
        if (newGameState == GameState.ON_WIN)
        {
            // YOU WIN! >_<
            if (Debug.isDebugBuild)
            {
                Debug.Log("YOU WIN !!!");
            }
        }
        else if (newGameState == GameState.ON_LOSE)
        {
            // You Lose
            if (Debug.isDebugBuild)
            {
                Debug.Log("YOU LOSE !!!");
            }
        }
    }

    #endregion PrivateMethod

    public void CheckGoal()
    {
        // Once the level is won, each call only sets off the next bonus bomb.
        if (bookKeepingMatchThreeData.Win)
        {
            _winSystem.SetOffNextBonusBomb();
            return;
        }
        // The first call of a turn after the game has started begins the end of turn. If any
        // element was queued, the checks below wait for a later call, which skips this block
        // because the flag is already set.
        if (_gameController.gameStarted && !bookKeepingMatchThreeData.endTurnTriggered)
        {
            bookKeepingMatchThreeData.endTurnTriggered = true;
            if (StartEndTurn())
            {
                return;
            }
        }
        // Win is checked before loss, so a move that completes every goal wins even if it also
        // meets a loss rule.
        if (matchThreeGoalController.CheckWin() && !bookKeepingMatchThreeData.Win)
        {
            _winSystem.OnSuccess();
        }
        else if (_gameRule.CheckLose())
        {
            _loseSystem.Execute();
        }
        else if (_solutionTracker.CheckSolvable())
        {
            if (_gameController.gameStarted)
            {
                // fire signal (tutorial checker)
                _endTurnSignal.Fire();

                if (!CheckForceLose())
                {
                    // showing tutorial
                    _gameplayTutorialManager.ShowingTutorial();

                    // The flag is cleared only here, so the call after the player's next move runs
                    // the end of turn again.
                    bookKeepingMatchThreeData.endTurnTriggered = false;

                    // change state
                    _gameController.ChangeGameState(GameState.ON_PLAYER_CHOOSE);
                }
            }
            else
            {
                // reorganize first turnz
                _gameController.StartGame();
            }
        }
        else
        {
            // When there is no available move, the board is reshuffled instead of the game ending.
            _reshuffleSystem.Execute();
        }
    }

    #region PUBLIC METHOD
    /// <summary>
    /// A forced loss in the bookkeeping data overrides handing the turn back to the player; the
    /// method returns true when the lose system ran.
    /// </summary>
    public bool CheckForceLose()
    {
        if (bookKeepingMatchThreeData.forceLose)
        {
            _loseSystem.Execute();
            return true;
        }

        return false;
    }
    #endregion PUBLIC METHOD
}
