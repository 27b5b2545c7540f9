using System.Runtime.Serialization;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Something placed on a level's board: the asset it shows and the cells it covers, from
    /// (col,row) over width x height.
    /// </summary>
    [System.Serializable, DataContract]
    public class EntityBehaviourData
    {
        [DataMember] public int col;
        [DataMember] public int row;
        [DataMember] public int width = 1;
        [DataMember] public int height = 1;

        public AbstractAssetData entityData { get; set; }

        public virtual Sprite Sprite
        {
            get { return entityData != null ? entityData.Sprite : null; }
        }

        public virtual bool IsOnSelection(Vector2Int pos)
        {
            return pos.x >= col && pos.x < col + width && pos.y >= row && pos.y < row + height;
        }
    }
}
