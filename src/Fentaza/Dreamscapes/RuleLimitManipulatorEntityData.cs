using System.Runtime.Serialization;
using Fentaza.Dreamscapes;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace Fentaza.Dreamscapes
{
	[System.Serializable, DataContract]
    public class RuleLimitManipulatorEntityData : TileEntityData
    {
        /// <summary>
        /// Amount added to a rule limit when this tile takes effect; defaults to 1.
        /// </summary>
        [DataMember] public int limitAdd = 1;

        public RuleLimitManipulatorEntityData() : base()
        {

        }

		public RuleLimitManipulatorEntityData(TileData tileData) : base(tileData)
		{

		}

        /// <summary>
        /// Serialized by tile id; setting the name resolves the data through TileDataCenter.
        /// </summary>
        public override string EntityDataName { get { return ((TileData)entityData).TileId; } set { entityData = TileDataCenter.Instance.GetData<TileData>(value); } }

        public override Sprite Sprite
        {
	        get { return ((TileData)entityData).Sprite; }
        }
    }
}
