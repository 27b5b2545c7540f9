/*
 * At end of turn, recolours the matchable tile on its own cell to a random different matchable
 * colour from the level, then plays an optional particle effect. finishSpecial is cleared before
 * the coroutine starts and set again when it ends, whether or not the colour changed, so the
 * end-turn pass can wait on it.
 */
using System.Collections;
using System.Collections.Generic;
using Fentaza.Dreamscapes;
using UnityEngine;
using Zenject;

public class ColorSwitcher : EntityBehaviour, ISpecialEndTurn
{
    [Inject]
    private MatchThreeBoard _board;

    [Inject]
    private LevelData levelData;

    [Inject(Id = "DynamicPoolExplosion")]
    protected DynamicPoolManager _dynamicPoolManager;

    protected GridTile grid;

    public SpriteRenderer spriteRenderer;
    public GameObject changeColorParticlePrefab;

    protected bool finishAnimating = false;

    public override void SetEntityData(EntityBehaviourData en)
    {
        base.SetEntityData(en);
        grid = _board[en.col][en.row];
        spriteRenderer.sprite = en.Sprite;
    }

    public void OnSpecialEndTurn()
    {
        finishSpecial = false;
        StartCoroutine(ChangeTileToRandomColor());
    }

    private IEnumerator ChangeTileToRandomColor()
    {
        if (grid != null)
        {
            if (grid.HasTile())
            {
                if (grid.tile.tileData.matchable)
                {
                    // The delay happens only when a change will be tried, so empty or
                    // non-matchable cells finish at once.
                    yield return new WaitForSeconds(0.2f);
                    // The current colour is excluded so that the pick differs from it. A null
                    // result leaves the tile as it was and plays no effect.
                    List<TileData> excludedTile = new List<TileData>();
                    excludedTile.Add(grid.tile.tileData);
                    TileData chosenColor = levelData.GetRandomMatchableTileData(false, excludedTile);
                    if (chosenColor != null)
                    {
                        grid.tile.SetTileData(chosenColor);
                        OnChangeColor();
                    }
                }
            }
        }
        finishSpecial = true;
        yield return null;
    }

    private void OnChangeColor()
    {
        if (changeColorParticlePrefab != null)
        {
            _dynamicPoolManager.SpawnObject(changeColorParticlePrefab, transform.position);
        }
    }

    public bool finishSpecial
    {
        get { return finishAnimating; }
        set { finishAnimating = value; }
    }

    public int endTurnOrder
    {
        get { return SpecialEndTurnSortOrder.END_TURN_ORDER_COLOR_SWITCHER; }
    }
}
