using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A level's board: its size, the cells that exist, the tiles the level places itself, the
    /// kinds dealt at random everywhere else, and what else lies on the board (decorations, elements).
    /// </summary>
    public class LevelData
    {
        public int Column;
        public int Row;
        public List<RandomTileData> RandomTilesList = new List<RandomTileData>();
        public List<GridEntityData> grids = new List<GridEntityData>();
        public List<TileEntityData> tiles = new List<TileEntityData>();
        public List<EntityBehaviourData> entities = new List<EntityBehaviourData>();

        public GridEntityData GetGridEntityData(int column, int row)
        {
            return grids.Find(g => g.col == column && g.row == row);
        }

        public TileEntityData GetTileEntityData(int column, int row)
        {
            return tiles.Find(t => t.col == column && t.row == row);
        }

        /// <summary>
        /// The random kinds that have an on-board limit.
        /// </summary>
        public List<RandomTileData> GetAllTileDataLimit()
        {
            return RandomTilesList.FindAll(r => r.Limit >= 0);
        }

        /// <summary>
        /// A random matchable kind not in forbiddenList; with fallback, any matchable kind when all
        /// are forbidden, else null.
        /// </summary>
        public TileData GetRandomMatchableTileData(bool fallback = true, List<TileData> forbiddenList = null)
        {
            return GetRandomTileData(true, forbiddenList, false, fallback);
        }

        /// <summary>
        /// A random kind not in forbiddenList; only matchable ones when matchableOnly is set or the
        /// level is already won. When every kind is forbidden, fallback picks among all of them
        /// instead of returning null.
        /// </summary>
        public TileData GetRandomTileData(bool matchableOnly, List<TileData> forbiddenList, bool isWin = false, bool fallback = true)
        {
            List<TileData> kinds = new List<TileData>();
            foreach (RandomTileData random in RandomTilesList)
            {
                if ((matchableOnly || isWin) && !random.TileData.matchable) continue;
                kinds.Add(random.TileData);
            }
            List<TileData> allowed = forbiddenList == null ? kinds : kinds.FindAll(k => !forbiddenList.Contains(k));
            if (allowed.Count == 0)
            {
                if (!fallback || kinds.Count == 0) return null;
                allowed = kinds;
            }
            return allowed[Random.Range(0, allowed.Count)];
        }
    }
}
