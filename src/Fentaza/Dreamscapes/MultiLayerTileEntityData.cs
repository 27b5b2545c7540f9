using System.Runtime.Serialization;
using Fentaza.Dreamscapes;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace Fentaza.Dreamscapes
{
	[System.Serializable, DataContract]
    public class MultiLayerTileEntityData : TileEntityData
    {

        /// <summary>
        /// Layer count; the inspector keeps it at 1 or more, and sprite and explosion prefab are
        /// chosen by this value.
        /// </summary>
        [IntPlusMinus(1, IntPlusMinusAttribute.GapType.MIN), DataMember]
        public int Hp = 1;

        public MultiLayerTileEntityData() : base()
        {

        }

        public MultiLayerTileEntityData(TileData tileData) : base(tileData)
        {

        }

        /// <summary>
        /// Reading the name needs entityData to be set; writing it casts the looked-up data, so it
        /// must be a MultiLayerTileData.
        /// </summary>
        public override string EntityDataName { get { return MultiLayerTileData.TileId; } set { entityData = (MultiLayerTileData) TileDataCenter.Instance.GetData<TileData>(value); } }

        public MultiLayerTileData MultiLayerTileData
        {
	        get { return entityData != null ? (MultiLayerTileData)entityData : null; }
        }

        /// <summary>
        /// Each Hp value selects its own sprite, so the visual follows the remaining layers.
        /// </summary>
        public override Sprite Sprite
        {
	        get { return MultiLayerTileData.GetSpriteForHp(Hp); }
        }
        public override GameObject ExplosionPrefab
        {
            get
            {
                return MultiLayerTileData.GetExplosionPrefabForHp(Hp);
            }
        }

        public override int Health
        {
            get
            {
                return Hp;
            }
        }
    }
}
