using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Fentaza.Dreamscapes;
using Fentaza.Dreamscapes.Utility;

/// <summary>
/// The blast of a stripe bomb: it clears the bomb's row or column outward from the bomb, a cell each way every
/// 1 / stripeBombSpeed seconds. Swapped with another stripe it clears both the row and the column; with an area bomb,
/// the three rows and three columns through it.
/// </summary>
public class StripeBombController : ExplosionRadius
{
    [Inject] private MatchThreeSpecialSetting _specialSetting;
    [Inject] private MatchThreeBoard _board;

    protected override IEnumerator Exploding(ExplosiveTile explosionData, GridTile grid, bool useDelay)
    {
        bool across = ((StripeExplosiveTile)explosionData).StripeDirection == StripeDirection.HORIZONTAL;
        return Blast(grid, useDelay, across, !across, 0);
    }

    protected override IEnumerator ExplodingSwap(ExplosiveTile explosionData, GridTile grid, Tile swapPair, bool useDelay)
    {
        ExplosiveTile partner = swapPair as ExplosiveTile;
        if (partner == null || partner.ExplosiveData.explosiveType == ExplosiveType.RAINBOW)
        {
            return Exploding(explosionData, grid, useDelay);
        }
        bombComboExecutedSignal.Fire(explosionData, partner, grid);
        partner.Disappear(true, false);
        return Blast(grid, useDelay, true, true, partner.ExplosiveData.explosiveType == ExplosiveType.AREA ? 1 : 0);
    }

    /// <summary>
    /// Clears the lines within width of the bomb's row (across) and column (down), step by step away from it.
    /// </summary>
    private IEnumerator Blast(GridTile grid, bool useDelay, bool across, bool down, int width)
    {
        _gameController.ChangeGameState(GameState.ON_EXPLODE);
        if (useDelay) yield return AddDelay(_specialSetting.stripeInitialDelay);
        _dynamicPoolManager.SpawnObject(explosionParticle, transform.position);
        var wait = new WaitForSeconds(1f / _specialSetting.stripeBombSpeed);
        for (int step = 0; step < Mathf.Max(_board.Count, _board[0].Count); step++)
        {
            var cells = new HashSet<Vector2Int>();
            for (int w = -width; w <= width; w++)
            {
                if (across) cells.UnionWith(new[] { new Vector2Int(grid.column - step, grid.row + w), new Vector2Int(grid.column + step, grid.row + w) });
                if (down) cells.UnionWith(new[] { new Vector2Int(grid.column + w, grid.row - step), new Vector2Int(grid.column + w, grid.row + step) });
            }
            cells.Remove(new Vector2Int(grid.column, grid.row));
            foreach (Vector2Int cell in cells)
            {
                if (cell.x >= 0 && cell.y >= 0 && cell.x < _board.Count && cell.y < _board[cell.x].Count) DespawnGrid(_board[cell.x][cell.y], true);
            }
            yield return wait;
        }
        FinishExploding();
    }
}
