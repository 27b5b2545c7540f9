/*
 * Turns random plain tiles into bombs, one per unit of each explosive reward, using the board and
 * the bomb kinds from the match-three assets.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Puts bombs on the board (the play-on's reward): each one turns a random plain tile into a
    /// tile of that bomb kind.
    /// </summary>
    public class BoosterSystem
    {
        [Inject] private MatchThreeBoard _grids;
        [Inject] private MatchThreeAssets _matchThreeAssets;

        public void SpawnInitBooster(List<PlayOnRewardData.ExplosiveReward> explosives)
        {
            foreach (PlayOnRewardData.ExplosiveReward reward in explosives)
            {
                ExplosiveData explosiveData = _matchThreeAssets.GetExplosiveData(reward.explosiveType);
                for (int i = 0; i < reward.amount && explosiveData != null; i++)
                {
                    // Rebuilt on each pass, so a tile made a bomb on an earlier pass is no longer
                    // plain and can't be picked twice.
                    List<Tile> plain = new List<Tile>();
                    _grids.ExecuteActionOnAllTile(tile =>
                    {
                        if (tile.IsMatchable() && !tile.IsExplosive && !(tile.tileData is ExplosiveData)) plain.Add(tile);
                    });
                    // This returns rather than breaks, so once no plain tile is left the remaining
                    // rewards of the list are skipped too.
                    if (plain.Count == 0) return;
                    Tile chosen = plain[Random.Range(0, plain.Count)];
                    chosen.DespawnTileOnly();
                    chosen.TurnToNewExplosive(explosiveData, new SmartBomb { chosenTile = chosen }).FireBombSpawnedEvent();
                }
            }
        }
    }
}
