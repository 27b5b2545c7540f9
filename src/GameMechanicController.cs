using UnityEngine;
using Zenject;

/// <summary>
/// Decides what follows each resolved move: win, loss, next turn, first-turn start or reshuffle.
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
    }

    #region Tick Method
    public void Tick()
    {
    }
    #endregion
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

    /// <summary>
    /// Order matters: a win beats a loss on the same move, and only a board with a move left leads
    /// to the next turn.
    /// </summary>
    public void CheckGoal()
    {
        // The Win flag stops the win sequence from running a second time.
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

                // A forced loss set during the turn ends the game before the player gets another
                // turn.
                if (!CheckForceLose())
                {
                    // showing tutorial
                    _gameplayTutorialManager.ShowingTutorial();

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
            // No move is left, so the board is reshuffled.
            _reshuffleSystem.Execute();
        }
    }

    #region PUBLIC METHOD
    /// <summary>
    /// Runs the lose system and returns true if a forced loss is pending.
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
