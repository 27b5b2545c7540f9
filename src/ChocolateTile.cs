/*
 * Chocolate tile that can turn one neighbouring tile into chocolate. GetChocolateCandidates checks
 * the top, bottom, left and right neighbours in that order and keeps those that pass
 * IsValidToChangeToChocolate. ChangeRandomNeighbourToChocolate then picks one of them at random,
 * despawns it and rebuilds that cell from this tile's own tileData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChocolateTile : Tile
{
    /// <summary>
    /// A target must be matchable and carry no decoration, and it must pass both the tile's
    /// moveable check and its grid's moveable check.
    /// </summary>
    private bool IsValidToChangeToChocolate(Tile tile)
    {
        return (tile.IsMatchable() && !tile.HasDecoration() && tile.IsMoveable(false) && tile.grid.IsMoveAble(true));
    }

    public bool IsValidToSpreadChocolate()
    {
        return (!HasDecoration());
    }

    public void ChangeRandomNeighbourToChocolate()
    {
        List<Tile> candidates = GetChocolateCandidates();
        // With no valid neighbour nothing changes; otherwise Range with int arguments excludes the
        // upper bound, so 3 candidates give index 0, 1 or 2.
        if(candidates.Count > 0)
        {
            Debug.Log("<color=#AA5500>I cursed you become a chocolate</color>");
            int randomIndex = UnityEngine.Random.Range(0, candidates.Count);
            //despawn tile
            candidates[randomIndex].DespawnTileOnly();

            Tile chocolateTile = candidates[randomIndex].ChangeToTile(tileData);
            chocolateTile.tileFrameAnimator.Idle2();
        }
    }

    public List<Tile> GetChocolateCandidates()
    {
        List<Tile> candidates = new List<Tile>();
        // A null neighbour is skipped before the validity check runs on it.
        Tile topNeighbour = GetNeighbourTile(NeighbourDirection.TOP, TileCompareOption.ALL);
        if(topNeighbour != null && IsValidToChangeToChocolate(topNeighbour))
        {
            candidates.Add(topNeighbour);
        }
        Tile bottomNeighbour = GetNeighbourTile(NeighbourDirection.BOTTOM, TileCompareOption.ALL);
        if (bottomNeighbour != null && IsValidToChangeToChocolate(bottomNeighbour))
        {
            candidates.Add(bottomNeighbour);
        }
        Tile leftNeighbour = GetNeighbourTile(NeighbourDirection.LEFT, TileCompareOption.ALL);
        if (leftNeighbour != null && IsValidToChangeToChocolate(leftNeighbour))
        {
            candidates.Add(leftNeighbour);
        }
        Tile rightNeighbour = GetNeighbourTile(NeighbourDirection.RIGHT, TileCompareOption.ALL);
        if (rightNeighbour != null && IsValidToChangeToChocolate(rightNeighbour))
        {
            candidates.Add(rightNeighbour);
        }
        return candidates;
    }
}
