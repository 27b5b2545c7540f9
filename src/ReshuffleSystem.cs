using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// When no move is left, deals the movable tiles out again over their cells until the board has
/// no line and a move, then lets them fly there.
/// </summary>
public class ReshuffleSystem
{
    private const int MAX_TRIES = 100;

    [Inject] private MatchThreeBoard _grids;
    [Inject] private GameController _gameController;
    [Inject] private SolutionCheckerSystem _solutionCheckerSystem;
    [Inject] private MatchThreeRunningSystem _matchThreeRunningSystem;
    [Inject] private MatchThreeSignal.ReshuffleBeginSignal _reshuffleBeginSignal;
    [Inject] private MatchThreeSignal.ReshuffleEndSignal _reshuffleEndSignal;

    public void Execute()
    {
        _gameController.ChangeGameState(GameState.ON_RESHUFFLE);
        _reshuffleBeginSignal.Fire();
        Reshuffle();
        _reshuffleEndSignal.Fire();
        _gameController.ChangeGameState(GameState.FREE_CONTROL);
        _matchThreeRunningSystem.AnimateTime();
    }

    /// <summary>
    /// Gives up after MAX_TRIES deals, keeping the last one.
    /// </summary>
    public void Reshuffle()
    {
        List<GridTile> cells = new List<GridTile>();
        List<Tile> tiles = new List<Tile>();
        _grids.ExecuteActionOnAllGrid(grid =>
        {
            if (grid.IsInteractable())
            {
                cells.Add(grid);
                tiles.Add(grid.tile);
            }
        });
        for (int tries = 0; tries < MAX_TRIES; tries++)
        {
            for (int i = tiles.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                Tile swap = tiles[i];
                tiles[i] = tiles[j];
                tiles[j] = swap;
            }
            for (int i = 0; i < cells.Count; i++)
            {
                tiles[i].SetCoordinate(cells[i].column, cells[i].row, false, false);
                cells[i].SetTile(tiles[i]);
            }
            if (!tiles.Exists(t => t.CheckMatch(true) != null) && _solutionCheckerSystem.GetBestSwapTile(true) != null)
            {
                return;
            }
        }
    }
}
