using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;

/// <summary>
/// The player's taps on the board while it is the player's turn: a tap picks a tile, a tap on a
/// neighbour swaps the two. A swap that makes a line, or moves a bomb, costs a move and sets the board
/// resolving (a moved bomb goes off, two bombs together as a combo); one that makes none swaps back and
/// costs nothing. A tap off the tiles drops the pick. With an in-game booster picked, a tap on a tile
/// uses the booster on it; a tap on an empty cell does nothing.
/// </summary>
public class PlayerInputController : ITickable
{
    [Inject] private MatchThreeSetting _matchThreeSetting;
    [Inject] private MatchThreeBoard _grids;
    [Inject] private GameController _gameController;
    [Inject] private GameRule _gameRule;
    [Inject] private MatchThreeRunningSystem _matchThreeRunningSystem;
    [Inject] private BookKeepingMatchThreeData _bookKeepingMatchThreeData;
    [Inject] private MatchThreeSignal.TilePickedSignal _tilePickedSignal;
    [Inject] private SmartBombController _smartBombController;
    [InjectOptional] private InGameBoosterController _inGameBoosterController;

    private Tile picked;
    private SwapTilePair swapBack;
    private bool swappedBack;

    public void Tick()
    {
        if (swapBack != null)
        {
            FinishSwapBack();
            return;
        }
        if (_gameController.currentGameState != GameState.ON_PLAYER_CHOOSE || !Input.GetMouseButtonDown(0) || Camera.main == null)
        {
            return;
        }
        GridTile grid = GetGridAt(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        if (_bookKeepingMatchThreeData.onInGameBooster)
        {
            if (grid != null && grid.HasTile() && _inGameBoosterController.activeBooster != null && _inGameBoosterController.boosterReady.Value)
            {
                _inGameBoosterController.UseActiveBooster(grid.tile);
            }
        }
        else if (grid == null || !grid.IsInteractable())
        {
            Pick(null);
        }
        else if (picked == null || picked == grid.tile || !picked.IsAdjacentWith(grid.tile))
        {
            Pick(picked == grid.tile ? null : grid.tile);
        }
        else
        {
            SwapTilePair pair = new SwapTilePair(picked, grid.tile);
            Pick(null);
            Swap(pair);
        }
    }

    /// <summary>
    /// A booster's hit on a tile: it is cleared and the board resolves.
    /// </summary>
    public void SmashTile(Tile tile, bool animate)
    {
        tile.Despawn(null, false, false, animate);
        _matchThreeRunningSystem.AnimateTime();
    }

    /// <summary>
    /// The cell whose tile position the world point falls on, or null.
    /// </summary>
    private GridTile GetGridAt(Vector3 point)
    {
        float halfWidth = Mathf.Abs(_matchThreeSetting.tileGap.x) / 2, halfHeight = Mathf.Abs(_matchThreeSetting.tileGap.y) / 2;
        GridTile found = null;
        _grids.ExecuteActionOnAllGrid(grid =>
        {
            Vector3 position = _matchThreeSetting.GetTilePosition(grid.column, grid.row);
            if (Mathf.Abs(position.x - point.x) <= halfWidth && Mathf.Abs(position.y - point.y) <= halfHeight)
            {
                found = grid;
            }
        });
        return found;
    }

    private void Pick(Tile tile)
    {
        if (picked != null)
        {
            picked.tileSelectable.SetSelected(false);
            _tilePickedSignal.Fire(picked, false);
        }
        picked = tile;
        if (picked != null)
        {
            picked.tileSelectable.SetSelected(true);
            _tilePickedSignal.Fire(picked, true);
        }
    }

    private void Swap(SwapTilePair pair)
    {
        pair.SwapPosition();
        if (!pair.HasExplosion && pair.tile1.CheckMatch(true) == null && pair.tile2.CheckMatch(true) == null)
        {
            swapBack = pair;
            swappedBack = false;
            return;
        }
        _bookKeepingMatchThreeData.solutionComboCount = 0;
        _smartBombController.swapPair = pair;
        _gameRule.UseMove();
        _matchThreeRunningSystem.AnimateTime();
        if (pair.HasExplosion)
        {
            Tile bomb = Rank(pair.tile1) >= Rank(pair.tile2) ? pair.tile1 : pair.tile2;
            bomb.Despawn(null, false, false, true, NeighbourDirection.SELF, bomb == pair.tile1 ? pair.tile2 : pair.tile1);
        }
    }

    /// <summary>
    /// Of two tiles swapped together, the one whose blast leads (and takes the other up into a combo): a rainbow,
    /// then a stripe, then an area bomb.
    /// </summary>
    private static int Rank(Tile tile)
    {
        ExplosiveTile bomb = tile as ExplosiveTile;
        return bomb == null ? -1 : bomb.ExplosiveData.explosiveType == ExplosiveType.RAINBOW ? 2 : bomb.ExplosiveData.explosiveType == ExplosiveType.STRIPE ? 1 : 0;
    }

    /// <summary>
    /// Once the tiles have swapped, they swap back; once back, the player may pick again.
    /// </summary>
    private void FinishSwapBack()
    {
        if (swapBack.tile1.IsMoving || swapBack.tile2.IsMoving)
        {
            return;
        }
        if (swappedBack)
        {
            swapBack = null;
            return;
        }
        swapBack.SwapPosition();
        swappedBack = true;
    }
}
