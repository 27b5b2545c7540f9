/*
 * Tracks level goals through two signals and answers whether the level is won. Each despawned goal
 * object is offered to every goal progress so it can be counted. Each newly spawned tile whose
 * entity matches a clear-tile goal raises that goal's target by one and fires a refresh signal
 * with the goal's target data. Listeners are added in Initialize and removed in Dispose.
 */
using UnityEngine;
using Zenject;
using System;

public class MatchThreeGoalController : IInitializable, IDisposable
{
    #region Inject
    [Inject]
    private Fentaza.Dreamscapes.BookKeepingMatchThreeData bookKeepingMatchThreeData;

    [Inject]
    private GoalObjectSignal _goalObjectDespawnedSignal;

    [Inject]
    private Fentaza.Dreamscapes.MatchThreeSignal.TileSpawnedSignal tileSpawnedSignal;

    [Inject]
    private Fentaza.Dreamscapes.MatchThreeSignal.GoalRefreshSignal goalRefreshSignal;
    #endregion Inject

    public void Initialize()
    {
        _goalObjectDespawnedSignal.Listen(CheckGoalObject);
        tileSpawnedSignal.Listen(HandleTileSpawnedSignal);
    }

    public void Dispose()
    {
        _goalObjectDespawnedSignal.Unlisten(CheckGoalObject);
        tileSpawnedSignal.Unlisten(HandleTileSpawnedSignal);
    }

    #region WIN GOAL
    public bool CheckWin()
    {
        // With no goals at all this returns true, because the loop finds nothing incomplete.
        bool win = true;

        int count = bookKeepingMatchThreeData.goalProgresses.Count;

        for (int i = 0; i < count; i++)
        {
            if (!bookKeepingMatchThreeData.goalProgresses[i].IsCompleted)
            {
                win = false;
                break;
            }
        }

        return win;
    }
    #endregion WIN GOAL

    private void HandleTileSpawnedSignal(Tile tile)
    {
        // Tiles without entity data are ignored.
        if (tile.entityBehaviourData != null && tile.entityBehaviourData.entityData != null)
        {
            int i = 0, j = bookKeepingMatchThreeData.goalProgresses.Count;

            // There is no break, so every matching clear-tile goal is raised; two goals for the
            // same tile both grow by one.
            for (; i < j; i++)
            {
                if (bookKeepingMatchThreeData.goalProgresses[i].goal.goalType == GoalType.CLEAR_TILE && bookKeepingMatchThreeData.goalProgresses[i].IsGoalObjectEqual(tile.entityBehaviourData.entityData))
                {
                    bookKeepingMatchThreeData.goalProgresses[i].AddTarget(1);
                    goalRefreshSignal.Fire(bookKeepingMatchThreeData.goalProgresses[i].goal.dataTarget);
                }
            }
        }
    }

    #region Dependencies
    private void CheckGoalObject(IGoalObject goalObj)
    {
        int count = bookKeepingMatchThreeData.goalProgresses.Count;

        for (int i = 0; i < count; i++)
        {
            bookKeepingMatchThreeData.goalProgresses[i].CheckGoalObject(goalObj);
        }
    }
    #endregion Dependencies
}
