using System.Runtime.Serialization;
using Fentaza.Dreamscapes;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace Fentaza.Dreamscapes
{
	[System.Serializable, DataContract]
    public class TileProducerEntityData : TileEntityData
    {
        /// <summary>
        /// Stored by number, so the explicit values must stay as they are for saved levels to load.
        /// </summary>
        public enum ProducerFillType
        {
            NOT_FILLED = 0,
            RANDOM = 1,
            FILLED = 2
        }

        /// <summary>
        /// Producer health; the inspector keeps it at 1 or more, and sprite and explosion prefab
        /// follow it.
        /// </summary>
        [IntPlusMinus(1, IntPlusMinusAttribute.GapType.MIN), DataMember]
        public int Hp = 1;

        [DataMember] public ProducerFillType fillType;

        public TileProducerEntityData() : base()
        {

        }

        public TileProducerEntityData(TileData tileData) : base(tileData)
        {

        }

        /// <summary>
        /// Writing the name casts the looked-up data, so the id must refer to a TileProducerData.
        /// </summary>
        public override string EntityDataName { get { return TileProducerData.TileId; } set { entityData = (TileProducerData)TileDataCenter.Instance.GetData<TileData>(value); } }

        public TileProducerData TileProducerData
        {
            get { return entityData != null ? (TileProducerData)entityData : null; }
        }

        public override Sprite Sprite
        {
	        get { return TileProducerData.GetSpriteForHp(Hp); }
        }

        public override GameObject ExplosionPrefab
        {
            get
            {
                return TileProducerData.GetExplosionPrefabForHp(Hp);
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
