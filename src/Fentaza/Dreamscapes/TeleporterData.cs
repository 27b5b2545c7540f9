using System.Runtime.Serialization;
using Fentaza.Dreamscapes.Editor;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    [System.Serializable]
    public class TeleporterData : EntityBehaviourData, IBoardPickable
    {
        [DataMember] public int spawnerColumn;
        [DataMember] public int spawnerRow;

        public override bool IsOnSelection(Vector2Int pos)
        {
            // A position counts as selected when it lies in the teleporter's own footprint or in
            // the same-sized rectangle anchored at the spawner cell.
            return base.IsOnSelection(pos) ||
                   ((pos.x >= spawnerColumn && pos.x < spawnerColumn + width) &&
                    (pos.y >= spawnerRow && pos.y < spawnerRow + height));
        }

        #region IBoardPickable

        public string pickLabel
        {
            get
            {
                return "Pick Spawner Tile";
            }
        }
        /// <summary>
        /// Called by the editor when a cell is picked; the picked cell becomes the top-left corner
        /// of the spawner rectangle.
        /// </summary>
        public void OnPickState(int col, int row)
        {
            spawnerColumn = col;
            spawnerRow = row;
        }

        #endregion
    }
}
