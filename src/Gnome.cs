/*
 * Goal object that covers a width-by-height block of cells and is removed once no covered cell
 * still has a destroyable grid decoration. SetEntityData places and scales it over the block and
 * collects the covered cells that still have such a decoration. Each grid-despawn signal then
 * calls RemoveGrid, which drops cells whose decoration is gone. When the list empties, the gnome
 * stops listening, respawns a goal object at its transform, fires its despawn signal with its
 * entity data and destroys itself.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Fentaza.Dreamscapes;
using static Fentaza.Dreamscapes.MatchThreeSignal;
using UnityEngine;
using Zenject;
using Random = UnityEngine.Random;

public class Gnome : EntityBehaviour, IImportantGrid
{
    [Inject]
    private MatchThreeSetting _matchThreeSetting;

    [Inject]
    private GridSignal _gridDespawnedSignal;

    [Inject]
    private GoalObjectSignal _gnomeDespawnedSignal;

    [Inject]
    private MatchThreeObjectDespawnedSignal matchThreeObjectDespawnedSignal;

    [Inject]
    private MatchThreeBoard _board;

    [Inject]
    private BoardPool _boardPool;

    [Inject]
    private GoalObjectPool _goalObjectPool;

    private List<GridTile> grids;

    private SpriteRenderer _spriteRenderer;

    // Use this for initialization
    private void Awake()
    {
        grids = new List<GridTile>();
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    private void Start()
    {
        _gridDespawnedSignal.Listen(RemoveGrid);
    }

    private void OnDestroy()
    {
        // Unregisters from the board pool, whichever way the gnome is destroyed, and from the grid
        // signal unless its last cell already freed it.
        _boardPool.RemoveSpecialTile(this);
        if (grids.Count > 0)
            _gridDespawnedSignal.Unlisten(RemoveGrid);
    }

    public int GetGridCount()
    {
        // Counts the whole footprint, including cells that were never added because they had no
        // destroyable decoration; for example, a 3x1 gnome returns 3.
        return entityBehaviourData.width * entityBehaviourData.height;
    }

    public override void SetEntityData(EntityBehaviourData en)
    {
        base.SetEntityData(en);

        RefreshPosition();

        _spriteRenderer.sprite = en.Sprite;

        for (var col = en.col; col < en.col + en.width; col++)
            for (var row = en.row; row < en.row + en.height; row++)
            {
                AddGrid(_board[col][row]);
            }
    }

    private void RefreshPosition()
    {
        // Centres the gnome on its block. A 3x1 gnome at column 2 is placed at 2 + (3 - 1) / 2 =
        // 3, the middle column.
        transform.position = _matchThreeSetting.GetFloatTilePosition(entityBehaviourData.col + (entityBehaviourData.width - 1) / 2f, entityBehaviourData.row + (entityBehaviourData.height - 1) / 2f);

        var shortestSide = Mathf.Min(entityBehaviourData.width, entityBehaviourData.height);
        var vector2 = Vector2.one;

        // The scale matches the footprint in cells, so a 3x1 gnome gets the scale (3, 1).
        vector2.x = entityBehaviourData.width;
        vector2.y = entityBehaviourData.height;
        transform.localScale = vector2;
    }

    public void AddGrid(GridTile grid)
    {
        if (grids == null)
            grids = new List<GridTile>();

        // Null cells and cells without a destroyable decoration are skipped, so they never hold
        // the gnome back.
        if (grid != null)
        {
            if (grid.HasDestroyableGridDecoration())
            {
                grids.Add(grid);
            }
        }
    }

    public void RemoveGrid(GridTile grid)
    {
        if (grid != null)
        {
            // Only a cell this gnome tracks, and whose decoration is now gone, counts; signals for
            // any other cell are ignored.
            if (!grid.HasDestroyableGridDecoration() && grids.Contains(grid))
            {
                grids.Remove(grid);
                if (grids.Count == 0)
                {
                    _gridDespawnedSignal.Unlisten(RemoveGrid);
                    _goalObjectPool.Respawn(transform, entityBehaviourData.entityData, entityBehaviourData.Sprite);
                    _gnomeDespawnedSignal.Fire(entityBehaviourData.entityData);
                    Destroy(gameObject);
                }
            }
        }
    }

    public bool IsInGoal(List<GoalProgress> progress)
    {
        // Returns true as soon as any goal's target equals this gnome's entity data.
        for (int index = 0, progressCount = progress.Count; index < progressCount; index++)
        {
            var goalPro = progress[index];
            if (goalPro.goal.dataTarget.Equals(entityBehaviourData.entityData))
                return true;
        }

        return false;
    }

    public GridTile GetImportantTargetGrid(List<GridTile> excludedGrids)
    {
        // Picks one remaining tracked cell at random, or returns null when none remain;
        // excludedGrids is not consulted.
        return grids.Count > 0 ? grids[Random.Range(0, grids.Count)] : null;
    }
}
