/*
 * Holds the match-three board's tunable values and converts between grid cells and world
 * positions. SetLevelData must run before Initialize or any position method, because Column, Row
 * and every layout formula read levelData. Positions start from GetInitPosition, which is the
 * centre of cell (0, 0), and move by tileGap for each column and row; with a negative tileGap.y,
 * larger rows lie lower. The z coordinate comes from GetZGap.
 */
using UnityEngine;
using System;
using Zenject;
using Fentaza.Dreamscapes;
using System.Collections.Generic;
using Fentaza;

[Serializable]
public class MatchThreeSetting : IInitializable
{
    [HideInInspector]
    public LevelData levelData;

    public int Column => levelData.Column;

    public int Row => levelData.Row;

    public LayerMask tileLayerMask;
    public LayerMask gridMask;
    public LayerMask blockerMask;

    public Vector2 centerPosition;
    public Vector2 tileGap;
    public Vector2 zGap;

    //Mechinic setting
    public MechanicType mechanicType;
    public bool mustFlipToMax;
    public List<FlipPair> flipPairs;

    [Header("Tile Settings")]
    public float tileSpeed = 2;
    public float tileAcceleration = 1;
    public float maxSpeed = 10;
    public float spawnGap = 1;

    [Header("Flip Mechanic Settings")]
    public int minFlip = 1;
    public int maxFlip = 5;

    [Header("Game Effect Setting")]
    public float explodeDelay = 0.1f;

    [Range(0, 1)]
    public float bonusExplosionLevelTwoPercentage = 0.3f;
    public float spawnBonusExplosionDelay = 0.25f;

    [Header("Tile Bounce Setting")]
    public float tileBounceDownDistance = 0.1f;
    public float tileBounceDownDuration = 0.2f;
    public float tileBounceUpDistance = 0.05f;
    public float tileBounceUpDuration = 0.2f;

    [Header("Reshuffle Setting")]
    public float reshuffleInitialDelay = 0.5f;
    public float reshuffleAdditionDelay = 0.5f;
    public float reshuffleShrinkAnimationDuration = 0.1f;
    public float reshuffleShrinkDelay = 0.1f;

    [Header("Tile Gather Setting")]
    public float gatherAnimationInitalDelay = 0.2f;
    public float gatherAnimationDuration = 0.3f;

    [Header("Sugar Rush Setting")]
    public float sugarRushExplodeDelay = 0.05f;

    [Header("General Setting")]
    public int minGoalLeftShowAlmostThere = 3;
    public float ruleLimitDelay = 0.3f;
    public float ruleLimitMoveSpeed = 1;

    [Header("Hammer Setting")]
    public int minimalHammerSuggestion = 3;

    [Header("Explosion Force")]
    public float maxExplosionForceMagnitude = 0.5f;
    public float forceExplosionAnimationDuration = 0.1f;
    public float forceExplosionAnimationDelay = 0.05f;

    [Header("UI Settings")]
    public float delayShowLoseUI = 2.0f;
    public int ruleLimitToShowRemainingMoveUI = 3;
    public float remainingMoveShowDelay = 2.0f;

    public float maxRulePopAnimationSpeed = 3f;

    [HideInInspector]
    public Vector3 minBoardPosition;

    [HideInInspector]
    public Vector3 maxBoardPosition;

    [HideInInspector]
    public Vector3 minScreenBound;

    [HideInInspector]
    public Vector3 maxScreenBound;

    public void Initialize()
    {
        // The corners come from cells (0, Row) and (Column, 0), each padded by 0.5 on x, y and z.
        minBoardPosition = GetTilePosition(0, Row) - Vector3.one * 0.5f;
        maxBoardPosition = GetTilePosition(Column, 0) + Vector3.one * 0.5f;

        // Viewport values -0.5 and 1.5 reach half a screen past each edge, so these bounds span
        // twice the camera view on each axis; Camera.main must exist when this runs.
        minScreenBound = Camera.main.ViewportToWorldPoint(Vector3.one * -0.5f);
        maxScreenBound = Camera.main.ViewportToWorldPoint(Vector3.one * 1.5f);
    }

    public void SetLevelData(LevelData levelData)
    {
        this.levelData = levelData;
    }

    public Vector2 GetInitPosition()
    {
        // Example: centerPosition (0, 0), tileGap (1, -1), Column 8 and Row 9 give (-3.5, 4);
        // Mathf.Abs keeps row 0 above the centre whatever the sign of tileGap.y.
        return new Vector2(centerPosition.x - tileGap.x * (levelData.Column - 1) / 2,
                           centerPosition.y + Mathf.Abs(tileGap.y * (levelData.Row - 1) / 2));
    }

    public Vector2 GetSpawnPosition(int column, int row)
    {
        //if row = 0 => start at the top -> reverse coordinate
        Vector2 spawnPosition = GetInitPosition();
        spawnPosition.x += tileGap.x * column;

        // Gives the cell's tile y moved by -Row * tileGap.y; in the example, row 8 spawns at y 5
        // instead of -4, and row 0 at 13 instead of 4.
        spawnPosition.y -= tileGap.y * (levelData.Row - row);
        return spawnPosition;
    }

    public float GetZGap(int column, int row)
    {
        // Example with Column 8, Row 9 and zGap (0.01, 0.01): cell (0, 0) gets 0.17 and cell (7,
        // 8) gets 0.02, so z shrinks as column and row grow.
        return (levelData.Column - column) * zGap.x + (levelData.Row - row) * zGap.y;
    }

    public Vector3 GetTilePosition(int column, int row)
    {
        return (Vector3)GetInitPosition() + new Vector3(tileGap.x * column, tileGap.y * row, GetZGap(column, row));
    }

    public Vector3 GetTilePosition(int column, int row, int width, int height)
    {
        // Shifts by half of (width - 1, height - 1) gaps to centre a multi-cell piece; a 2 by 2
        // piece anchored at (3, 4) sits midway between cells (3, 4) and (4, 5), and its z comes
        // from the anchor cell alone.
        return (Vector3)GetInitPosition() + new Vector3(tileGap.x * column, tileGap.y * row, GetZGap(column, row)) + new Vector3(tileGap.x * (width - 1) / 2, tileGap.y * (height - 1) / 2, 0);
    }

    public Vector2 GetFloatTilePosition(float column, float row)
    {
        // Accepts fractional cells and returns only x and y, with no z offset.
        return GetInitPosition() + new Vector2(tileGap.x * column, tileGap.y * row);
    }

    /// <summary>
    /// World point to grid cell: the offset in tiles, truncated to whole columns and rows.
    /// </summary>
    public Vector2 GetTileGrid(Vector2 position)
    {
        // The int casts truncate toward zero: with tileGap (1, -1), a point 2.7 right of and 1.2
        // below the init position gives (2, 1), and a point 0.4 to its left still gives column 0.
        Vector2 initPosition = GetInitPosition();

        //Only work on col >= 0 and row <= initPosition.y (row is negative number)
        float col = (int)((position.x - initPosition.x) / tileGap.x);
        float row = (int)((position.y - initPosition.y) / tileGap.y);

        return new Vector2(col, row);
    }

    public TileData GetFlipPair(TileData tileData)
    {
        // Returns the first non-null result in flipPairs order, or null when the list is empty or
        // no pair matches; flipPairs itself must not be null.
        int maxFlipPair = flipPairs.Count;
        TileData retVal = null;
        for(int i = 0; i < maxFlipPair; i++)
        {
            retVal = flipPairs[i].GetFlipPair(tileData);
            if(retVal != null)
            {
                break;
            }
        }
        return retVal;
    }
}
