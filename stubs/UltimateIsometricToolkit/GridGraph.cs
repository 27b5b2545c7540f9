// Stand-in for Ultimate Isometric Toolkit: GridGraph, the walkable tiles and the path search over them.
using System.Collections.Generic;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using UnityEngine;

namespace Assets.UltimateIsometricToolkit.Scripts.Pathfinding
{
    /// <summary>
    /// A grid of unit cells on the iso ground: a cell is walkable when one of the Walkables stands on it (its x and z
    /// rounded) at the last UpdateGraph. Paths go between neighbouring cells (four ways).
    /// </summary>
    public class GridGraph : MonoBehaviour
    {
        public List<IsoTransform> Walkables = new List<IsoTransform>();

        readonly Dictionary<Vector2Int, Vector3> cells = new Dictionary<Vector2Int, Vector3>();

        public void UpdateGraph()
        {
            cells.Clear();
            foreach (IsoTransform walkable in Walkables)
            {
                if (walkable != null && walkable.gameObject.activeInHierarchy) cells[Cell(walkable.Position)] = walkable.Position;
            }
        }

        /// <summary>
        /// The positions of the cells from the one after start's to goal's, along a shortest way (breadth first); null
        /// when goal's cell is not walkable or can't be reached. The start's own cell need not be walkable.
        /// </summary>
        public List<Vector3> FindPath(Vector3 start, Vector3 goal)
        {
            Vector2Int from = Cell(start), to = Cell(goal);
            if (!cells.ContainsKey(to)) return null;
            var cameFrom = new Dictionary<Vector2Int, Vector2Int> { { from, from } };
            var frontier = new Queue<Vector2Int>();
            frontier.Enqueue(from);
            while (frontier.Count > 0 && !cameFrom.ContainsKey(to))
            {
                Vector2Int cell = frontier.Dequeue();
                foreach (Vector2Int next in new[] { new Vector2Int(cell.x + 1, cell.y), new Vector2Int(cell.x - 1, cell.y), new Vector2Int(cell.x, cell.y + 1), new Vector2Int(cell.x, cell.y - 1) })
                {
                    if (cells.ContainsKey(next) && !cameFrom.ContainsKey(next))
                    {
                        cameFrom[next] = cell;
                        frontier.Enqueue(next);
                    }
                }
            }
            if (!cameFrom.ContainsKey(to)) return null;
            var path = new List<Vector3>();
            for (Vector2Int cell = to; cell != from; cell = cameFrom[cell]) path.Insert(0, cells[cell]);
            return path;
        }

        static Vector2Int Cell(Vector3 position)
        {
            return new Vector2Int((int)System.MathF.Round(position.x), (int)System.MathF.Round(position.z));
        }
    }
}
