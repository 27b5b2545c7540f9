using System.Collections.Generic;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// Resolves the board each frame while it animates and no blast is running: empty cells pull the tiles
/// above them or are dealt new ones, and once nothing moves (and no tile is on its way off the board)
/// the lines of three or more are cleared, each making the bomb its shape calls for; when the board
/// is settled with no line left, the turn is over and GameMechanicController decides what follows.
/// </summary>
public class MatchThreeRunningSystem : BaseSystem
{
    [Inject] private MatchThreeBoard _grids;
    [Inject] private GameController _gameController;
    [Inject] private GameMechanicController _gameMechanicController;
    [Inject] private BookKeepingMatchThreeData _bookKeepingMatchThreeData;
    [Inject] private BoardPool _boardPool;
    [Inject] private SmartBombController _smartBombController;
    [Inject] private SolutionCheckerSystem _solutionCheckerSystem;

    protected override void ExecuteSystem()
    {
        if (_gameController.currentGameState != GameState.ON_ANIMATION || (ExplosionRadius.expRadiuses != null && ExplosionRadius.expRadiuses.Count > 0))
        {
            return;
        }
        bool settling = _boardPool.expectedTileCount > 0;
        foreach (List<GridTile> column in _grids)
        {
            for (int r = column.Count - 1; r >= 0; r--)
            {
                column[r].Refill();
                settling |= column[r].IsSettling();
            }
        }
        if (settling)
        {
            return;
        }
        List<Solution> solutions = GetSolutions();
        if (solutions.Count == 0)
        {
            _smartBombController.swapPair = null;
            _gameMechanicController.CheckGoal();
            return;
        }
        foreach (Solution solution in solutions)
        {
            _bookKeepingMatchThreeData.solutionComboCount++;
            SmartBomb bomb = _smartBombController.GetSmartBomb(solution);
            if (bomb != null)
            {
                _solutionCheckerSystem.pendingSmartBombList.Add(bomb);
            }
            foreach (Tile tile in solution)
            {
                if (bomb == null || tile != bomb.chosenTile)
                {
                    tile.Despawn(null, false);
                }
            }
        }
        _solutionCheckerSystem.RecreatePendingSmartBomb();
    }

    /// <summary>
    /// The matches on the board, the lines that touch or cross (an L, a T) as one.
    /// </summary>
    public List<Solution> GetSolutions()
    {
        List<Solution> solutions = new List<Solution>();
        _grids.ExecuteActionOnAllTile(tile =>
        {
            Solution match = tile.CheckMatch(false);
            if (match == null)
            {
                return;
            }
            Solution solution = solutions.Find(s => s.ValidForCombine(tile));
            if (solution == null)
            {
                solution = new Solution();
                solutions.Add(solution);
            }
            solution.TryToAddTile(tile);
            solution.Combine(match);
        });
        return solutions;
    }

    /// <summary>
    /// Sets the board animating again, to be resolved.
    /// </summary>
    public void AnimateTime()
    {
        if (_gameController.currentGameState != GameState.ON_ANIMATION)
        {
            _gameController.ChangeGameState(GameState.ON_ANIMATION);
        }
    }
}
