using System.Runtime.Serialization;
using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// A tile placed in a level; entityData is its TileData. Kinds with layers or a colour derive
    /// from it.
    /// </summary>
    [System.Serializable, DataContract]
    public class TileEntityData : EntityBehaviourData
    {
        public TileEntityData()
        {
        }

        public TileEntityData(TileData tileData)
        {
            Init(tileData);
        }

        public virtual void Init(TileData tileData)
        {
            entityData = tileData;
        }

        /// <summary>
        /// Stored by tile id; setting it looks the kind up again.
        /// </summary>
        [DataMember]
        public virtual string EntityDataName
        {
            get { return entityData != null ? ((TileData)entityData).TileId : null; }
            set { entityData = TileDataCenter.Instance.GetData<TileData>(value); }
        }

        public virtual GameObject ExplosionPrefab
        {
            get { return entityData != null ? ((TileData)entityData).matchExplosionPrefab : null; }
        }

        public virtual int Health
        {
            get { return 1; }
        }
    }
}
