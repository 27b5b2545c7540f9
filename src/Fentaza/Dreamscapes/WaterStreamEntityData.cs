using System.Runtime.Serialization;
using Fentaza.Dreamscapes.Editor;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace Fentaza.Dreamscapes
{
	public class WaterStreamEntityData : EntityBehaviourData, IBoardPickable
    {
        [DataMember] public int nextColumn;
        [DataMember] public int nextRow;

        #region IBoardPickable

        public void OnPickState(int col, int row)
        {
            nextColumn = col;
            nextRow = row;
        }

        public string pickLabel
        {
            get
            {
                return "Pick Stream Target";
            }
        }

        public override bool IsOnSelection(Vector2Int pos)
        {
            // The stream target is a single cell, so only an exact match on nextColumn and nextRow
            // highlights it.
            return base.IsOnSelection(pos) ||
                   (pos.x == nextColumn && pos.y == nextRow);
        }
        #endregion
	}
}
